using System;
using System.Windows.Forms;
using System.IO;
using Collage;
using System.Runtime.Serialization;



namespace Collage
{
    public class DeckBuilder
    {
        /// <summary>
        /// Empty when no save path is known; openFile clears it again after loading a deck.
        /// </summary>
        String saveFilename = "";
        public string currentSavedFile = "";
        /// <summary>
        /// Set by openFile when a file was chosen, so dirtySave asks before the next replace or
        /// exit.
        /// </summary>
        public bool isDirty = false;
       

        /// <summary>
        /// Save file
        /// </summary>
        public DialogResult saveFile()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.RestoreDirectory = true;
            // The filter allows only .tpt files, and saveFileHelper refuses any other extension.
            dialog.Filter = "(*.tpt)|*.tpt";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return saveFileHelper(new FileInfo(dialog.FileName));
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// save the current open file in the window
        /// </summary>
        public void saveCurrentFile()
        {
            // Relies on currentSavedFile holding a path; dirtySave calls this only when the path
            // is not empty.
            DeckIO.SaveAsTPT(new FileInfo(currentSavedFile));
            
            isDirty = false;
            
        }

        /// <summary>
        /// Helper for save file function
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public DialogResult saveFileHelper(FileInfo filename)
        {
            // The extension check is exact and case-sensitive, so ".TPT" returns Cancel and
            // nothing is saved.
            if (filename.Extension == ".tpt")
            {
                DeckIO.SaveAsTPT(filename);
            }
            else
                return DialogResult.Cancel;

            // The dirty flag and the paths change only after a save that does not throw.
            isDirty = false;
            saveFilename = filename.FullName;
            currentSavedFile = filename.FullName;
            return DialogResult.OK;
        }

        /// <summary>
        /// load in a tpt file to the window
        /// </summary>
        public void openFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.RestoreDirectory =true;
            dialog.Filter = "tpt Files (*.tpt)|*.tpt|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                OpenFileHelper(new FileInfo(dialog.FileName), true);
                saveFilename = "";
                isDirty = true;
            }
        }

        /// <summary>
        /// Loading helper function
        /// </summary>
        /// <param name="filename"></param>
        public void OpenFileHelper(FileInfo filename, bool UIEnabled)
        {
            // Files without a .tpt extension, in any case, are ignored with no message, and
            // currentSavedFile stays unchanged.
            if (string.Equals(filename.Extension, ".tpt", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    DeckIO.OpenTPT(filename);
                }
                catch (SerializationException)
                {
                    MessageBox.Show("An error occurred while opening \"" + filename.Name + "\".  " +
                        "File is corrupted or is incompatible with the current version.", "Collage",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while opening \"" + filename.Name + "\".  " + ex.ToString(), "Collage",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                // The path is recorded only after a successful load, so a failed open keeps the
                // previous target for saveCurrentFile.
                this.currentSavedFile = filename.FullName;
            }
        }

        /// <summary>
        /// Asks the user to save the deck if there are any changes
        /// </summary>
        /// <returns>OK if the user may go on, Cancel otherwise</returns>
        public DialogResult dirtySave()
        {
            // Yes returns OK after saving to the known path, or returns the dialog's result when
            // no path is known; No returns OK; Cancel and a thrown SaveFileException return
            // Cancel.
            if (isDirty)
            {
                DialogResult result = MessageBox.Show("Do you want to save current deck?",
                                                      "Collage",
                                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation,
                                                      MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        if(currentSavedFile != "")
                            saveCurrentFile();
                        else
                            return saveFile();
                    }
                    catch (SaveFileException)
                    {
                        return DialogResult.Cancel;
                    }
                }
                else if (result == DialogResult.No)
                {
                    return DialogResult.OK;
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
            return DialogResult.OK;
        }
    }

        //exception thrown when a file cannot be saved
        public class SaveFileException : Exception
        {
            /// <summary>
            /// Constructor for SaveFileException.
            /// </summary>
            public SaveFileException() { }
        }
}
