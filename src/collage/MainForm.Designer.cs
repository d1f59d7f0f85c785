#pragma warning disable 1591

namespace collage
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.CheckBox cbDecoScotch;
		private System.Windows.Forms.CheckBox cbDecoPaperClip;
		private System.Windows.Forms.CheckBox cbDecoGlossy;
		private System.Windows.Forms.GroupBox gbBorders;
		private System.Windows.Forms.GroupBox gbDecorations;
		private System.Windows.Forms.GroupBox gbBackground;
		private System.Windows.Forms.Button bSave;
		private System.Windows.Forms.Button bExit;
		private System.Windows.Forms.Button bAddPictures;
		private System.Windows.Forms.Button bOption;
		private System.Windows.Forms.RadioButton rbBorderWhite;
		private System.Windows.Forms.RadioButton rbBorderTorn;
		private System.Windows.Forms.CheckBox cbDecoShadow;
		private System.Windows.Forms.CheckBox cbDecoReflection;
		private System.Windows.Forms.RadioButton rbBackgroundFill;
		private System.Windows.Forms.RadioButton rbBackgroundGradient;
		private System.Windows.Forms.RadioButton rbBackgroundPicture;
		private System.Windows.Forms.RadioButton rbBorderSimple;
		private System.Windows.Forms.RadioButton rbBorderPolaroid;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Timer renderTimer;
		private System.Windows.Forms.PictureBox previewBox;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolStripContentPanel ContentPanel;
		private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
		private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
		private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
		private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;

		/// <summary>Disposes resources used by the form.</summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				if(components != null)
					components.Dispose();
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.gbBackground = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this.rbBackgroundFill = new System.Windows.Forms.RadioButton();
			this.rbBackgroundGradient = new System.Windows.Forms.RadioButton();
			this.rbBackgroundPicture = new System.Windows.Forms.RadioButton();
			this.gbDecorations = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.cbDecoShadow = new System.Windows.Forms.CheckBox();
			this.cbDecoReflection = new System.Windows.Forms.CheckBox();
			this.cbDecoGlossy = new System.Windows.Forms.CheckBox();
			this.cbDecoPaperClip = new System.Windows.Forms.CheckBox();
			this.cbDecoScotch = new System.Windows.Forms.CheckBox();
			this.gbBorders = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.rbBorderSimple = new System.Windows.Forms.RadioButton();
			this.rbBorderPolaroid = new System.Windows.Forms.RadioButton();
			this.rbBorderWhite = new System.Windows.Forms.RadioButton();
			this.rbBorderTorn = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.bAddPictures = new System.Windows.Forms.Button();
			this.bExit = new System.Windows.Forms.Button();
			this.bSave = new System.Windows.Forms.Button();
			this.bOption = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.renderTimer = new System.Windows.Forms.Timer(this.components);
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).BeginInit();
			this.gbBackground.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.gbDecorations.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.gbBorders.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// BottomToolStripPanel
			// 
			this.BottomToolStripPanel.AccessibleDescription = null;
			this.BottomToolStripPanel.AccessibleName = null;
			this.BottomToolStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BottomToolStripPanel.Anchor")));
			this.BottomToolStripPanel.AutoSize = ((bool)(resources.GetObject("BottomToolStripPanel.AutoSize")));
			this.BottomToolStripPanel.BackgroundImage = null;
			this.BottomToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("BottomToolStripPanel.BackgroundImageLayout")));
			this.BottomToolStripPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BottomToolStripPanel.Dock")));
			this.BottomToolStripPanel.Font = null;
			this.BottomToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BottomToolStripPanel.ImeMode")));
			this.BottomToolStripPanel.Location = ((System.Drawing.Point)(resources.GetObject("BottomToolStripPanel.Location")));
			this.BottomToolStripPanel.Name = "BottomToolStripPanel";
			this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.BottomToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BottomToolStripPanel.RightToLeft")));
			this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.BottomToolStripPanel.Size = ((System.Drawing.Size)(resources.GetObject("BottomToolStripPanel.Size")));
			this.toolTip1.SetToolTip(this.BottomToolStripPanel, resources.GetString("BottomToolStripPanel.ToolTip"));
			// 
			// TopToolStripPanel
			// 
			this.TopToolStripPanel.AccessibleDescription = null;
			this.TopToolStripPanel.AccessibleName = null;
			this.TopToolStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TopToolStripPanel.Anchor")));
			this.TopToolStripPanel.AutoSize = ((bool)(resources.GetObject("TopToolStripPanel.AutoSize")));
			this.TopToolStripPanel.BackgroundImage = null;
			this.TopToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("TopToolStripPanel.BackgroundImageLayout")));
			this.TopToolStripPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TopToolStripPanel.Dock")));
			this.TopToolStripPanel.Font = null;
			this.TopToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TopToolStripPanel.ImeMode")));
			this.TopToolStripPanel.Location = ((System.Drawing.Point)(resources.GetObject("TopToolStripPanel.Location")));
			this.TopToolStripPanel.Name = "TopToolStripPanel";
			this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.TopToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TopToolStripPanel.RightToLeft")));
			this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.TopToolStripPanel.Size = ((System.Drawing.Size)(resources.GetObject("TopToolStripPanel.Size")));
			this.toolTip1.SetToolTip(this.TopToolStripPanel, resources.GetString("TopToolStripPanel.ToolTip"));
			// 
			// RightToolStripPanel
			// 
			this.RightToolStripPanel.AccessibleDescription = null;
			this.RightToolStripPanel.AccessibleName = null;
			this.RightToolStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RightToolStripPanel.Anchor")));
			this.RightToolStripPanel.AutoSize = ((bool)(resources.GetObject("RightToolStripPanel.AutoSize")));
			this.RightToolStripPanel.BackgroundImage = null;
			this.RightToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("RightToolStripPanel.BackgroundImageLayout")));
			this.RightToolStripPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RightToolStripPanel.Dock")));
			this.RightToolStripPanel.Font = null;
			this.RightToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RightToolStripPanel.ImeMode")));
			this.RightToolStripPanel.Location = ((System.Drawing.Point)(resources.GetObject("RightToolStripPanel.Location")));
			this.RightToolStripPanel.Name = "RightToolStripPanel";
			this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.RightToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RightToolStripPanel.RightToLeft")));
			this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.RightToolStripPanel.Size = ((System.Drawing.Size)(resources.GetObject("RightToolStripPanel.Size")));
			this.toolTip1.SetToolTip(this.RightToolStripPanel, resources.GetString("RightToolStripPanel.ToolTip"));
			// 
			// LeftToolStripPanel
			// 
			this.LeftToolStripPanel.AccessibleDescription = null;
			this.LeftToolStripPanel.AccessibleName = null;
			this.LeftToolStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LeftToolStripPanel.Anchor")));
			this.LeftToolStripPanel.AutoSize = ((bool)(resources.GetObject("LeftToolStripPanel.AutoSize")));
			this.LeftToolStripPanel.BackgroundImage = null;
			this.LeftToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LeftToolStripPanel.BackgroundImageLayout")));
			this.LeftToolStripPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LeftToolStripPanel.Dock")));
			this.LeftToolStripPanel.Font = null;
			this.LeftToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LeftToolStripPanel.ImeMode")));
			this.LeftToolStripPanel.Location = ((System.Drawing.Point)(resources.GetObject("LeftToolStripPanel.Location")));
			this.LeftToolStripPanel.Name = "LeftToolStripPanel";
			this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.LeftToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LeftToolStripPanel.RightToLeft")));
			this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.LeftToolStripPanel.Size = ((System.Drawing.Size)(resources.GetObject("LeftToolStripPanel.Size")));
			this.toolTip1.SetToolTip(this.LeftToolStripPanel, resources.GetString("LeftToolStripPanel.ToolTip"));
			// 
			// ContentPanel
			// 
			this.ContentPanel.AccessibleDescription = null;
			this.ContentPanel.AccessibleName = null;
			this.ContentPanel.AutoScroll = ((bool)(resources.GetObject("ContentPanel.AutoScroll")));
			this.ContentPanel.BackgroundImage = null;
			this.ContentPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ContentPanel.BackgroundImageLayout")));
			this.ContentPanel.Font = null;
			this.ContentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ContentPanel.ImeMode")));
			this.ContentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ContentPanel.RightToLeft")));
			this.ContentPanel.Size = ((System.Drawing.Size)(resources.GetObject("ContentPanel.Size")));
			this.toolTip1.SetToolTip(this.ContentPanel, resources.GetString("ContentPanel.ToolTip"));
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.AccessibleDescription = null;
			this.toolStripContainer1.AccessibleName = null;
			this.toolStripContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toolStripContainer1.Anchor")));
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.AccessibleDescription = null;
			this.toolStripContainer1.BottomToolStripPanel.AccessibleName = null;
			this.toolStripContainer1.BottomToolStripPanel.BackgroundImage = null;
			this.toolStripContainer1.BottomToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripContainer1.BottomToolStripPanel.BackgroundImageLayout")));
			this.toolStripContainer1.BottomToolStripPanel.Font = null;
			this.toolStripContainer1.BottomToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.BottomToolStripPanel.ImeMode")));
			this.toolStripContainer1.BottomToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.BottomToolStripPanel.RightToLeft")));
			this.toolTip1.SetToolTip(this.toolStripContainer1.BottomToolStripPanel, resources.GetString("toolStripContainer1.BottomToolStripPanel.ToolTip"));
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.AccessibleDescription = null;
			this.toolStripContainer1.ContentPanel.AccessibleName = null;
			this.toolStripContainer1.ContentPanel.AutoScroll = ((bool)(resources.GetObject("toolStripContainer1.ContentPanel.AutoScroll")));
			this.toolStripContainer1.ContentPanel.BackgroundImage = null;
			this.toolStripContainer1.ContentPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripContainer1.ContentPanel.BackgroundImageLayout")));
			this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
			this.toolStripContainer1.ContentPanel.Font = null;
			this.toolStripContainer1.ContentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.ContentPanel.ImeMode")));
			this.toolStripContainer1.ContentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.ContentPanel.RightToLeft")));
			this.toolStripContainer1.ContentPanel.Size = ((System.Drawing.Size)(resources.GetObject("toolStripContainer1.ContentPanel.Size")));
			this.toolTip1.SetToolTip(this.toolStripContainer1.ContentPanel, resources.GetString("toolStripContainer1.ContentPanel.ToolTip"));
			this.toolStripContainer1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toolStripContainer1.Dock")));
			this.toolStripContainer1.Font = null;
			this.toolStripContainer1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.ImeMode")));
			// 
			// toolStripContainer1.LeftToolStripPanel
			// 
			this.toolStripContainer1.LeftToolStripPanel.AccessibleDescription = null;
			this.toolStripContainer1.LeftToolStripPanel.AccessibleName = null;
			this.toolStripContainer1.LeftToolStripPanel.BackgroundImage = null;
			this.toolStripContainer1.LeftToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripContainer1.LeftToolStripPanel.BackgroundImageLayout")));
			this.toolStripContainer1.LeftToolStripPanel.Font = null;
			this.toolStripContainer1.LeftToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.LeftToolStripPanel.ImeMode")));
			this.toolStripContainer1.LeftToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.LeftToolStripPanel.RightToLeft")));
			this.toolTip1.SetToolTip(this.toolStripContainer1.LeftToolStripPanel, resources.GetString("toolStripContainer1.LeftToolStripPanel.ToolTip"));
			this.toolStripContainer1.Location = ((System.Drawing.Point)(resources.GetObject("toolStripContainer1.Location")));
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.RightToLeft")));
			// 
			// toolStripContainer1.RightToolStripPanel
			// 
			this.toolStripContainer1.RightToolStripPanel.AccessibleDescription = null;
			this.toolStripContainer1.RightToolStripPanel.AccessibleName = null;
			this.toolStripContainer1.RightToolStripPanel.BackgroundImage = null;
			this.toolStripContainer1.RightToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripContainer1.RightToolStripPanel.BackgroundImageLayout")));
			this.toolStripContainer1.RightToolStripPanel.Font = null;
			this.toolStripContainer1.RightToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.RightToolStripPanel.ImeMode")));
			this.toolStripContainer1.RightToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.RightToolStripPanel.RightToLeft")));
			this.toolTip1.SetToolTip(this.toolStripContainer1.RightToolStripPanel, resources.GetString("toolStripContainer1.RightToolStripPanel.ToolTip"));
			this.toolStripContainer1.Size = ((System.Drawing.Size)(resources.GetObject("toolStripContainer1.Size")));
			this.toolStripContainer1.TabIndex = ((int)(resources.GetObject("toolStripContainer1.TabIndex")));
			this.toolStripContainer1.Text = resources.GetString("toolStripContainer1.Text");
			this.toolTip1.SetToolTip(this.toolStripContainer1, resources.GetString("toolStripContainer1.ToolTip"));
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.AccessibleDescription = null;
			this.toolStripContainer1.TopToolStripPanel.AccessibleName = null;
			this.toolStripContainer1.TopToolStripPanel.BackgroundImage = null;
			this.toolStripContainer1.TopToolStripPanel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripContainer1.TopToolStripPanel.BackgroundImageLayout")));
			this.toolStripContainer1.TopToolStripPanel.Font = null;
			this.toolStripContainer1.TopToolStripPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolStripContainer1.TopToolStripPanel.ImeMode")));
			this.toolStripContainer1.TopToolStripPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolStripContainer1.TopToolStripPanel.RightToLeft")));
			this.toolTip1.SetToolTip(this.toolStripContainer1.TopToolStripPanel, resources.GetString("toolStripContainer1.TopToolStripPanel.ToolTip"));
			// 
			// splitContainer1
			// 
			this.splitContainer1.AccessibleDescription = null;
			this.splitContainer1.AccessibleName = null;
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitContainer1.Anchor")));
			this.splitContainer1.AutoScroll = ((bool)(resources.GetObject("splitContainer1.AutoScroll")));
			this.splitContainer1.BackgroundImage = null;
			this.splitContainer1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("splitContainer1.BackgroundImageLayout")));
			this.splitContainer1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitContainer1.Dock")));
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Font = null;
			this.splitContainer1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitContainer1.ImeMode")));
			this.splitContainer1.IsSplitterFixed = ((bool)(resources.GetObject("splitContainer1.IsSplitterFixed")));
			this.splitContainer1.Location = ((System.Drawing.Point)(resources.GetObject("splitContainer1.Location")));
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("splitContainer1.Orientation")));
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.AccessibleDescription = null;
			this.splitContainer1.Panel1.AccessibleName = null;
			this.splitContainer1.Panel1.AutoScroll = ((bool)(resources.GetObject("splitContainer1.Panel1.AutoScroll")));
			this.splitContainer1.Panel1.BackgroundImage = null;
			this.splitContainer1.Panel1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("splitContainer1.Panel1.BackgroundImageLayout")));
			this.splitContainer1.Panel1.Controls.Add(this.previewBox);
			this.splitContainer1.Panel1.Font = null;
			this.splitContainer1.Panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitContainer1.Panel1.ImeMode")));
			this.splitContainer1.Panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitContainer1.Panel1.RightToLeft")));
			this.toolTip1.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
			this.splitContainer1.Panel1MinSize = ((int)(resources.GetObject("splitContainer1.Panel1MinSize")));
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.AccessibleDescription = null;
			this.splitContainer1.Panel2.AccessibleName = null;
			this.splitContainer1.Panel2.AutoScroll = ((bool)(resources.GetObject("splitContainer1.Panel2.AutoScroll")));
			this.splitContainer1.Panel2.BackgroundImage = null;
			this.splitContainer1.Panel2.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("splitContainer1.Panel2.BackgroundImageLayout")));
			this.splitContainer1.Panel2.Controls.Add(this.gbBackground);
			this.splitContainer1.Panel2.Controls.Add(this.gbDecorations);
			this.splitContainer1.Panel2.Controls.Add(this.gbBorders);
			this.splitContainer1.Panel2.Font = null;
			this.splitContainer1.Panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitContainer1.Panel2.ImeMode")));
			this.splitContainer1.Panel2.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("splitContainer1.Panel2.Padding")));
			this.splitContainer1.Panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitContainer1.Panel2.RightToLeft")));
			this.toolTip1.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
			this.splitContainer1.Panel2MinSize = ((int)(resources.GetObject("splitContainer1.Panel2MinSize")));
			this.splitContainer1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitContainer1.RightToLeft")));
			this.splitContainer1.Size = ((System.Drawing.Size)(resources.GetObject("splitContainer1.Size")));
			this.splitContainer1.SplitterDistance = ((int)(resources.GetObject("splitContainer1.SplitterDistance")));
			this.splitContainer1.SplitterIncrement = ((int)(resources.GetObject("splitContainer1.SplitterIncrement")));
			this.splitContainer1.SplitterWidth = ((int)(resources.GetObject("splitContainer1.SplitterWidth")));
			this.splitContainer1.TabIndex = ((int)(resources.GetObject("splitContainer1.TabIndex")));
			this.toolTip1.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
			// 
			// previewBox
			// 
			this.previewBox.AccessibleDescription = null;
			this.previewBox.AccessibleName = null;
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("previewBox.Anchor")));
			this.previewBox.BackgroundImage = null;
			this.previewBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("previewBox.BackgroundImageLayout")));
			this.previewBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("previewBox.Dock")));
			this.previewBox.Font = null;
			this.previewBox.ImageLocation = null;
			this.previewBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("previewBox.ImeMode")));
			this.previewBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("previewBox.InitialImage")));
			this.previewBox.Location = ((System.Drawing.Point)(resources.GetObject("previewBox.Location")));
			this.previewBox.Name = "previewBox";
			this.previewBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("previewBox.RightToLeft")));
			this.previewBox.Size = ((System.Drawing.Size)(resources.GetObject("previewBox.Size")));
			this.previewBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("previewBox.SizeMode")));
			this.previewBox.TabIndex = ((int)(resources.GetObject("previewBox.TabIndex")));
			this.previewBox.TabStop = false;
			this.toolTip1.SetToolTip(this.previewBox, resources.GetString("previewBox.ToolTip"));
			this.previewBox.WaitOnLoad = ((bool)(resources.GetObject("previewBox.WaitOnLoad")));
			this.previewBox.MouseLeave += new System.EventHandler(this.PreviewBoxMouseLeave);
			this.previewBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PreviewBoxMouseMove);
			this.previewBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreviewBoxMouseDown);
			this.previewBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewBoxPaint);
			this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PreviewBoxMouseUp);
			this.previewBox.MouseEnter += new System.EventHandler(this.PreviewBoxMouseEnter);
			// 
			// gbBackground
			// 
			this.gbBackground.AccessibleDescription = null;
			this.gbBackground.AccessibleName = null;
			this.gbBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbBackground.Anchor")));
			this.gbBackground.AutoSize = ((bool)(resources.GetObject("gbBackground.AutoSize")));
			this.gbBackground.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("gbBackground.AutoSizeMode")));
			this.gbBackground.BackgroundImage = null;
			this.gbBackground.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gbBackground.BackgroundImageLayout")));
			this.gbBackground.Controls.Add(this.flowLayoutPanel3);
			this.gbBackground.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbBackground.Dock")));
			this.gbBackground.Font = null;
			this.gbBackground.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbBackground.ImeMode")));
			this.gbBackground.Location = ((System.Drawing.Point)(resources.GetObject("gbBackground.Location")));
			this.gbBackground.Name = "gbBackground";
			this.gbBackground.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbBackground.RightToLeft")));
			this.gbBackground.Size = ((System.Drawing.Size)(resources.GetObject("gbBackground.Size")));
			this.gbBackground.TabIndex = ((int)(resources.GetObject("gbBackground.TabIndex")));
			this.gbBackground.TabStop = false;
			this.gbBackground.Text = resources.GetString("gbBackground.Text");
			this.toolTip1.SetToolTip(this.gbBackground, resources.GetString("gbBackground.ToolTip"));
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.AccessibleDescription = null;
			this.flowLayoutPanel3.AccessibleName = null;
			this.flowLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("flowLayoutPanel3.Anchor")));
			this.flowLayoutPanel3.AutoScroll = ((bool)(resources.GetObject("flowLayoutPanel3.AutoScroll")));
			this.flowLayoutPanel3.AutoSize = ((bool)(resources.GetObject("flowLayoutPanel3.AutoSize")));
			this.flowLayoutPanel3.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("flowLayoutPanel3.AutoSizeMode")));
			this.flowLayoutPanel3.BackgroundImage = null;
			this.flowLayoutPanel3.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("flowLayoutPanel3.BackgroundImageLayout")));
			this.flowLayoutPanel3.Controls.Add(this.rbBackgroundFill);
			this.flowLayoutPanel3.Controls.Add(this.rbBackgroundGradient);
			this.flowLayoutPanel3.Controls.Add(this.rbBackgroundPicture);
			this.flowLayoutPanel3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("flowLayoutPanel3.Dock")));
			this.flowLayoutPanel3.FlowDirection = ((System.Windows.Forms.FlowDirection)(resources.GetObject("flowLayoutPanel3.FlowDirection")));
			this.flowLayoutPanel3.Font = null;
			this.flowLayoutPanel3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("flowLayoutPanel3.ImeMode")));
			this.flowLayoutPanel3.Location = ((System.Drawing.Point)(resources.GetObject("flowLayoutPanel3.Location")));
			this.flowLayoutPanel3.MaximumSize = new System.Drawing.Size(200, 0);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("flowLayoutPanel3.RightToLeft")));
			this.flowLayoutPanel3.Size = ((System.Drawing.Size)(resources.GetObject("flowLayoutPanel3.Size")));
			this.flowLayoutPanel3.TabIndex = ((int)(resources.GetObject("flowLayoutPanel3.TabIndex")));
			this.toolTip1.SetToolTip(this.flowLayoutPanel3, resources.GetString("flowLayoutPanel3.ToolTip"));
			this.flowLayoutPanel3.WrapContents = ((bool)(resources.GetObject("flowLayoutPanel3.WrapContents")));
			// 
			// rbBackgroundFill
			// 
			this.rbBackgroundFill.AccessibleDescription = null;
			this.rbBackgroundFill.AccessibleName = null;
			this.rbBackgroundFill.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBackgroundFill.Anchor")));
			this.rbBackgroundFill.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBackgroundFill.Appearance")));
			this.rbBackgroundFill.AutoSize = ((bool)(resources.GetObject("rbBackgroundFill.AutoSize")));
			this.rbBackgroundFill.BackgroundImage = null;
			this.rbBackgroundFill.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBackgroundFill.BackgroundImageLayout")));
			this.rbBackgroundFill.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundFill.CheckAlign")));
			this.rbBackgroundFill.Checked = true;
			this.rbBackgroundFill.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBackgroundFill.Dock")));
			this.rbBackgroundFill.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBackgroundFill.FlatStyle")));
			this.rbBackgroundFill.Font = null;
			this.rbBackgroundFill.Image = ((System.Drawing.Image)(resources.GetObject("rbBackgroundFill.Image")));
			this.rbBackgroundFill.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundFill.ImageAlign")));
			this.rbBackgroundFill.ImageIndex = ((int)(resources.GetObject("rbBackgroundFill.ImageIndex")));
			this.rbBackgroundFill.ImageKey = resources.GetString("rbBackgroundFill.ImageKey");
			this.rbBackgroundFill.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBackgroundFill.ImeMode")));
			this.rbBackgroundFill.Location = ((System.Drawing.Point)(resources.GetObject("rbBackgroundFill.Location")));
			this.rbBackgroundFill.Name = "rbBackgroundFill";
			this.rbBackgroundFill.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBackgroundFill.RightToLeft")));
			this.rbBackgroundFill.Size = ((System.Drawing.Size)(resources.GetObject("rbBackgroundFill.Size")));
			this.rbBackgroundFill.TabIndex = ((int)(resources.GetObject("rbBackgroundFill.TabIndex")));
			this.rbBackgroundFill.TabStop = true;
			this.rbBackgroundFill.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundFill.TextAlign")));
			this.rbBackgroundFill.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBackgroundFill.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBackgroundFill, resources.GetString("rbBackgroundFill.ToolTip"));
			this.rbBackgroundFill.UseVisualStyleBackColor = true;
			this.rbBackgroundFill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundButtonMouseDown);
			this.rbBackgroundFill.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// rbBackgroundGradient
			// 
			this.rbBackgroundGradient.AccessibleDescription = null;
			this.rbBackgroundGradient.AccessibleName = null;
			this.rbBackgroundGradient.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBackgroundGradient.Anchor")));
			this.rbBackgroundGradient.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBackgroundGradient.Appearance")));
			this.rbBackgroundGradient.AutoSize = ((bool)(resources.GetObject("rbBackgroundGradient.AutoSize")));
			this.rbBackgroundGradient.BackgroundImage = null;
			this.rbBackgroundGradient.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBackgroundGradient.BackgroundImageLayout")));
			this.rbBackgroundGradient.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundGradient.CheckAlign")));
			this.rbBackgroundGradient.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBackgroundGradient.Dock")));
			this.rbBackgroundGradient.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBackgroundGradient.FlatStyle")));
			this.rbBackgroundGradient.Font = null;
			this.rbBackgroundGradient.Image = ((System.Drawing.Image)(resources.GetObject("rbBackgroundGradient.Image")));
			this.rbBackgroundGradient.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundGradient.ImageAlign")));
			this.rbBackgroundGradient.ImageIndex = ((int)(resources.GetObject("rbBackgroundGradient.ImageIndex")));
			this.rbBackgroundGradient.ImageKey = resources.GetString("rbBackgroundGradient.ImageKey");
			this.rbBackgroundGradient.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBackgroundGradient.ImeMode")));
			this.rbBackgroundGradient.Location = ((System.Drawing.Point)(resources.GetObject("rbBackgroundGradient.Location")));
			this.rbBackgroundGradient.Name = "rbBackgroundGradient";
			this.rbBackgroundGradient.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBackgroundGradient.RightToLeft")));
			this.rbBackgroundGradient.Size = ((System.Drawing.Size)(resources.GetObject("rbBackgroundGradient.Size")));
			this.rbBackgroundGradient.TabIndex = ((int)(resources.GetObject("rbBackgroundGradient.TabIndex")));
			this.rbBackgroundGradient.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundGradient.TextAlign")));
			this.rbBackgroundGradient.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBackgroundGradient.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBackgroundGradient, resources.GetString("rbBackgroundGradient.ToolTip"));
			this.rbBackgroundGradient.UseVisualStyleBackColor = true;
			this.rbBackgroundGradient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundButtonMouseDown);
			this.rbBackgroundGradient.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// rbBackgroundPicture
			// 
			this.rbBackgroundPicture.AccessibleDescription = null;
			this.rbBackgroundPicture.AccessibleName = null;
			this.rbBackgroundPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBackgroundPicture.Anchor")));
			this.rbBackgroundPicture.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBackgroundPicture.Appearance")));
			this.rbBackgroundPicture.AutoSize = ((bool)(resources.GetObject("rbBackgroundPicture.AutoSize")));
			this.rbBackgroundPicture.BackgroundImage = null;
			this.rbBackgroundPicture.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBackgroundPicture.BackgroundImageLayout")));
			this.rbBackgroundPicture.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundPicture.CheckAlign")));
			this.rbBackgroundPicture.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBackgroundPicture.Dock")));
			this.rbBackgroundPicture.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBackgroundPicture.FlatStyle")));
			this.rbBackgroundPicture.Font = null;
			this.rbBackgroundPicture.Image = ((System.Drawing.Image)(resources.GetObject("rbBackgroundPicture.Image")));
			this.rbBackgroundPicture.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundPicture.ImageAlign")));
			this.rbBackgroundPicture.ImageIndex = ((int)(resources.GetObject("rbBackgroundPicture.ImageIndex")));
			this.rbBackgroundPicture.ImageKey = resources.GetString("rbBackgroundPicture.ImageKey");
			this.rbBackgroundPicture.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBackgroundPicture.ImeMode")));
			this.rbBackgroundPicture.Location = ((System.Drawing.Point)(resources.GetObject("rbBackgroundPicture.Location")));
			this.rbBackgroundPicture.Name = "rbBackgroundPicture";
			this.rbBackgroundPicture.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBackgroundPicture.RightToLeft")));
			this.rbBackgroundPicture.Size = ((System.Drawing.Size)(resources.GetObject("rbBackgroundPicture.Size")));
			this.rbBackgroundPicture.TabIndex = ((int)(resources.GetObject("rbBackgroundPicture.TabIndex")));
			this.rbBackgroundPicture.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBackgroundPicture.TextAlign")));
			this.rbBackgroundPicture.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBackgroundPicture.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBackgroundPicture, resources.GetString("rbBackgroundPicture.ToolTip"));
			this.rbBackgroundPicture.UseVisualStyleBackColor = true;
			this.rbBackgroundPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundButtonMouseDown);
			this.rbBackgroundPicture.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// gbDecorations
			// 
			this.gbDecorations.AccessibleDescription = null;
			this.gbDecorations.AccessibleName = null;
			this.gbDecorations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbDecorations.Anchor")));
			this.gbDecorations.AutoSize = ((bool)(resources.GetObject("gbDecorations.AutoSize")));
			this.gbDecorations.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("gbDecorations.AutoSizeMode")));
			this.gbDecorations.BackgroundImage = null;
			this.gbDecorations.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gbDecorations.BackgroundImageLayout")));
			this.gbDecorations.Controls.Add(this.flowLayoutPanel2);
			this.gbDecorations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbDecorations.Dock")));
			this.gbDecorations.Font = null;
			this.gbDecorations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbDecorations.ImeMode")));
			this.gbDecorations.Location = ((System.Drawing.Point)(resources.GetObject("gbDecorations.Location")));
			this.gbDecorations.Name = "gbDecorations";
			this.gbDecorations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbDecorations.RightToLeft")));
			this.gbDecorations.Size = ((System.Drawing.Size)(resources.GetObject("gbDecorations.Size")));
			this.gbDecorations.TabIndex = ((int)(resources.GetObject("gbDecorations.TabIndex")));
			this.gbDecorations.TabStop = false;
			this.gbDecorations.Text = resources.GetString("gbDecorations.Text");
			this.toolTip1.SetToolTip(this.gbDecorations, resources.GetString("gbDecorations.ToolTip"));
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AccessibleDescription = null;
			this.flowLayoutPanel2.AccessibleName = null;
			this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("flowLayoutPanel2.Anchor")));
			this.flowLayoutPanel2.AutoScroll = ((bool)(resources.GetObject("flowLayoutPanel2.AutoScroll")));
			this.flowLayoutPanel2.AutoSize = ((bool)(resources.GetObject("flowLayoutPanel2.AutoSize")));
			this.flowLayoutPanel2.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("flowLayoutPanel2.AutoSizeMode")));
			this.flowLayoutPanel2.BackgroundImage = null;
			this.flowLayoutPanel2.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("flowLayoutPanel2.BackgroundImageLayout")));
			this.flowLayoutPanel2.Controls.Add(this.cbDecoShadow);
			this.flowLayoutPanel2.Controls.Add(this.cbDecoReflection);
			this.flowLayoutPanel2.Controls.Add(this.cbDecoGlossy);
			this.flowLayoutPanel2.Controls.Add(this.cbDecoPaperClip);
			this.flowLayoutPanel2.Controls.Add(this.cbDecoScotch);
			this.flowLayoutPanel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("flowLayoutPanel2.Dock")));
			this.flowLayoutPanel2.FlowDirection = ((System.Windows.Forms.FlowDirection)(resources.GetObject("flowLayoutPanel2.FlowDirection")));
			this.flowLayoutPanel2.Font = null;
			this.flowLayoutPanel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("flowLayoutPanel2.ImeMode")));
			this.flowLayoutPanel2.Location = ((System.Drawing.Point)(resources.GetObject("flowLayoutPanel2.Location")));
			this.flowLayoutPanel2.MaximumSize = new System.Drawing.Size(150, 0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("flowLayoutPanel2.RightToLeft")));
			this.flowLayoutPanel2.Size = ((System.Drawing.Size)(resources.GetObject("flowLayoutPanel2.Size")));
			this.flowLayoutPanel2.TabIndex = ((int)(resources.GetObject("flowLayoutPanel2.TabIndex")));
			this.toolTip1.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip"));
			this.flowLayoutPanel2.WrapContents = ((bool)(resources.GetObject("flowLayoutPanel2.WrapContents")));
			// 
			// cbDecoShadow
			// 
			this.cbDecoShadow.AccessibleDescription = null;
			this.cbDecoShadow.AccessibleName = null;
			this.cbDecoShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDecoShadow.Anchor")));
			this.cbDecoShadow.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbDecoShadow.Appearance")));
			this.cbDecoShadow.AutoSize = ((bool)(resources.GetObject("cbDecoShadow.AutoSize")));
			this.cbDecoShadow.BackgroundImage = null;
			this.cbDecoShadow.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("cbDecoShadow.BackgroundImageLayout")));
			this.cbDecoShadow.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoShadow.CheckAlign")));
			this.cbDecoShadow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDecoShadow.Dock")));
			this.cbDecoShadow.Enabled = ((bool)(resources.GetObject("cbDecoShadow.Enabled")));
			this.cbDecoShadow.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbDecoShadow.FlatStyle")));
			this.cbDecoShadow.Font = null;
			this.cbDecoShadow.Image = ((System.Drawing.Image)(resources.GetObject("cbDecoShadow.Image")));
			this.cbDecoShadow.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoShadow.ImageAlign")));
			this.cbDecoShadow.ImageIndex = ((int)(resources.GetObject("cbDecoShadow.ImageIndex")));
			this.cbDecoShadow.ImageKey = resources.GetString("cbDecoShadow.ImageKey");
			this.cbDecoShadow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDecoShadow.ImeMode")));
			this.cbDecoShadow.Location = ((System.Drawing.Point)(resources.GetObject("cbDecoShadow.Location")));
			this.cbDecoShadow.Name = "cbDecoShadow";
			this.cbDecoShadow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDecoShadow.RightToLeft")));
			this.cbDecoShadow.Size = ((System.Drawing.Size)(resources.GetObject("cbDecoShadow.Size")));
			this.cbDecoShadow.TabIndex = ((int)(resources.GetObject("cbDecoShadow.TabIndex")));
			this.cbDecoShadow.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoShadow.TextAlign")));
			this.cbDecoShadow.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("cbDecoShadow.TextImageRelation")));
			this.toolTip1.SetToolTip(this.cbDecoShadow, resources.GetString("cbDecoShadow.ToolTip"));
			this.cbDecoShadow.UseVisualStyleBackColor = true;
			this.cbDecoShadow.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// cbDecoReflection
			// 
			this.cbDecoReflection.AccessibleDescription = null;
			this.cbDecoReflection.AccessibleName = null;
			this.cbDecoReflection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDecoReflection.Anchor")));
			this.cbDecoReflection.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbDecoReflection.Appearance")));
			this.cbDecoReflection.AutoSize = ((bool)(resources.GetObject("cbDecoReflection.AutoSize")));
			this.cbDecoReflection.BackgroundImage = null;
			this.cbDecoReflection.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("cbDecoReflection.BackgroundImageLayout")));
			this.cbDecoReflection.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoReflection.CheckAlign")));
			this.cbDecoReflection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDecoReflection.Dock")));
			this.cbDecoReflection.Enabled = ((bool)(resources.GetObject("cbDecoReflection.Enabled")));
			this.cbDecoReflection.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbDecoReflection.FlatStyle")));
			this.cbDecoReflection.Font = null;
			this.cbDecoReflection.Image = ((System.Drawing.Image)(resources.GetObject("cbDecoReflection.Image")));
			this.cbDecoReflection.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoReflection.ImageAlign")));
			this.cbDecoReflection.ImageIndex = ((int)(resources.GetObject("cbDecoReflection.ImageIndex")));
			this.cbDecoReflection.ImageKey = resources.GetString("cbDecoReflection.ImageKey");
			this.cbDecoReflection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDecoReflection.ImeMode")));
			this.cbDecoReflection.Location = ((System.Drawing.Point)(resources.GetObject("cbDecoReflection.Location")));
			this.cbDecoReflection.Name = "cbDecoReflection";
			this.cbDecoReflection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDecoReflection.RightToLeft")));
			this.cbDecoReflection.Size = ((System.Drawing.Size)(resources.GetObject("cbDecoReflection.Size")));
			this.cbDecoReflection.TabIndex = ((int)(resources.GetObject("cbDecoReflection.TabIndex")));
			this.cbDecoReflection.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoReflection.TextAlign")));
			this.cbDecoReflection.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("cbDecoReflection.TextImageRelation")));
			this.toolTip1.SetToolTip(this.cbDecoReflection, resources.GetString("cbDecoReflection.ToolTip"));
			this.cbDecoReflection.UseVisualStyleBackColor = true;
			this.cbDecoReflection.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// cbDecoGlossy
			// 
			this.cbDecoGlossy.AccessibleDescription = null;
			this.cbDecoGlossy.AccessibleName = null;
			this.cbDecoGlossy.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDecoGlossy.Anchor")));
			this.cbDecoGlossy.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbDecoGlossy.Appearance")));
			this.cbDecoGlossy.AutoSize = ((bool)(resources.GetObject("cbDecoGlossy.AutoSize")));
			this.cbDecoGlossy.BackgroundImage = null;
			this.cbDecoGlossy.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("cbDecoGlossy.BackgroundImageLayout")));
			this.cbDecoGlossy.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoGlossy.CheckAlign")));
			this.cbDecoGlossy.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDecoGlossy.Dock")));
			this.cbDecoGlossy.Enabled = ((bool)(resources.GetObject("cbDecoGlossy.Enabled")));
			this.cbDecoGlossy.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbDecoGlossy.FlatStyle")));
			this.cbDecoGlossy.Font = null;
			this.cbDecoGlossy.Image = ((System.Drawing.Image)(resources.GetObject("cbDecoGlossy.Image")));
			this.cbDecoGlossy.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoGlossy.ImageAlign")));
			this.cbDecoGlossy.ImageIndex = ((int)(resources.GetObject("cbDecoGlossy.ImageIndex")));
			this.cbDecoGlossy.ImageKey = resources.GetString("cbDecoGlossy.ImageKey");
			this.cbDecoGlossy.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDecoGlossy.ImeMode")));
			this.cbDecoGlossy.Location = ((System.Drawing.Point)(resources.GetObject("cbDecoGlossy.Location")));
			this.cbDecoGlossy.Name = "cbDecoGlossy";
			this.cbDecoGlossy.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDecoGlossy.RightToLeft")));
			this.cbDecoGlossy.Size = ((System.Drawing.Size)(resources.GetObject("cbDecoGlossy.Size")));
			this.cbDecoGlossy.TabIndex = ((int)(resources.GetObject("cbDecoGlossy.TabIndex")));
			this.cbDecoGlossy.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoGlossy.TextAlign")));
			this.cbDecoGlossy.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("cbDecoGlossy.TextImageRelation")));
			this.toolTip1.SetToolTip(this.cbDecoGlossy, resources.GetString("cbDecoGlossy.ToolTip"));
			this.cbDecoGlossy.UseVisualStyleBackColor = true;
			this.cbDecoGlossy.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// cbDecoPaperClip
			// 
			this.cbDecoPaperClip.AccessibleDescription = null;
			this.cbDecoPaperClip.AccessibleName = null;
			this.cbDecoPaperClip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDecoPaperClip.Anchor")));
			this.cbDecoPaperClip.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbDecoPaperClip.Appearance")));
			this.cbDecoPaperClip.AutoSize = ((bool)(resources.GetObject("cbDecoPaperClip.AutoSize")));
			this.cbDecoPaperClip.BackgroundImage = null;
			this.cbDecoPaperClip.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("cbDecoPaperClip.BackgroundImageLayout")));
			this.cbDecoPaperClip.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoPaperClip.CheckAlign")));
			this.cbDecoPaperClip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDecoPaperClip.Dock")));
			this.cbDecoPaperClip.Enabled = ((bool)(resources.GetObject("cbDecoPaperClip.Enabled")));
			this.cbDecoPaperClip.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbDecoPaperClip.FlatStyle")));
			this.cbDecoPaperClip.Font = null;
			this.cbDecoPaperClip.Image = ((System.Drawing.Image)(resources.GetObject("cbDecoPaperClip.Image")));
			this.cbDecoPaperClip.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoPaperClip.ImageAlign")));
			this.cbDecoPaperClip.ImageIndex = ((int)(resources.GetObject("cbDecoPaperClip.ImageIndex")));
			this.cbDecoPaperClip.ImageKey = resources.GetString("cbDecoPaperClip.ImageKey");
			this.cbDecoPaperClip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDecoPaperClip.ImeMode")));
			this.cbDecoPaperClip.Location = ((System.Drawing.Point)(resources.GetObject("cbDecoPaperClip.Location")));
			this.cbDecoPaperClip.Name = "cbDecoPaperClip";
			this.cbDecoPaperClip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDecoPaperClip.RightToLeft")));
			this.cbDecoPaperClip.Size = ((System.Drawing.Size)(resources.GetObject("cbDecoPaperClip.Size")));
			this.cbDecoPaperClip.TabIndex = ((int)(resources.GetObject("cbDecoPaperClip.TabIndex")));
			this.cbDecoPaperClip.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoPaperClip.TextAlign")));
			this.cbDecoPaperClip.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("cbDecoPaperClip.TextImageRelation")));
			this.toolTip1.SetToolTip(this.cbDecoPaperClip, resources.GetString("cbDecoPaperClip.ToolTip"));
			this.cbDecoPaperClip.UseVisualStyleBackColor = true;
			this.cbDecoPaperClip.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// cbDecoScotch
			// 
			this.cbDecoScotch.AccessibleDescription = null;
			this.cbDecoScotch.AccessibleName = null;
			this.cbDecoScotch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDecoScotch.Anchor")));
			this.cbDecoScotch.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbDecoScotch.Appearance")));
			this.cbDecoScotch.AutoSize = ((bool)(resources.GetObject("cbDecoScotch.AutoSize")));
			this.cbDecoScotch.BackgroundImage = null;
			this.cbDecoScotch.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("cbDecoScotch.BackgroundImageLayout")));
			this.cbDecoScotch.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoScotch.CheckAlign")));
			this.cbDecoScotch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDecoScotch.Dock")));
			this.cbDecoScotch.Enabled = ((bool)(resources.GetObject("cbDecoScotch.Enabled")));
			this.cbDecoScotch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbDecoScotch.FlatStyle")));
			this.cbDecoScotch.Font = null;
			this.cbDecoScotch.Image = ((System.Drawing.Image)(resources.GetObject("cbDecoScotch.Image")));
			this.cbDecoScotch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoScotch.ImageAlign")));
			this.cbDecoScotch.ImageIndex = ((int)(resources.GetObject("cbDecoScotch.ImageIndex")));
			this.cbDecoScotch.ImageKey = resources.GetString("cbDecoScotch.ImageKey");
			this.cbDecoScotch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDecoScotch.ImeMode")));
			this.cbDecoScotch.Location = ((System.Drawing.Point)(resources.GetObject("cbDecoScotch.Location")));
			this.cbDecoScotch.Name = "cbDecoScotch";
			this.cbDecoScotch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDecoScotch.RightToLeft")));
			this.cbDecoScotch.Size = ((System.Drawing.Size)(resources.GetObject("cbDecoScotch.Size")));
			this.cbDecoScotch.TabIndex = ((int)(resources.GetObject("cbDecoScotch.TabIndex")));
			this.cbDecoScotch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbDecoScotch.TextAlign")));
			this.cbDecoScotch.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("cbDecoScotch.TextImageRelation")));
			this.toolTip1.SetToolTip(this.cbDecoScotch, resources.GetString("cbDecoScotch.ToolTip"));
			this.cbDecoScotch.UseVisualStyleBackColor = true;
			this.cbDecoScotch.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// gbBorders
			// 
			this.gbBorders.AccessibleDescription = null;
			this.gbBorders.AccessibleName = null;
			this.gbBorders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbBorders.Anchor")));
			this.gbBorders.AutoSize = ((bool)(resources.GetObject("gbBorders.AutoSize")));
			this.gbBorders.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("gbBorders.AutoSizeMode")));
			this.gbBorders.BackgroundImage = null;
			this.gbBorders.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gbBorders.BackgroundImageLayout")));
			this.gbBorders.Controls.Add(this.flowLayoutPanel1);
			this.gbBorders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbBorders.Dock")));
			this.gbBorders.Font = null;
			this.gbBorders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbBorders.ImeMode")));
			this.gbBorders.Location = ((System.Drawing.Point)(resources.GetObject("gbBorders.Location")));
			this.gbBorders.Name = "gbBorders";
			this.gbBorders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbBorders.RightToLeft")));
			this.gbBorders.Size = ((System.Drawing.Size)(resources.GetObject("gbBorders.Size")));
			this.gbBorders.TabIndex = ((int)(resources.GetObject("gbBorders.TabIndex")));
			this.gbBorders.TabStop = false;
			this.gbBorders.Text = resources.GetString("gbBorders.Text");
			this.toolTip1.SetToolTip(this.gbBorders, resources.GetString("gbBorders.ToolTip"));
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AccessibleDescription = null;
			this.flowLayoutPanel1.AccessibleName = null;
			this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("flowLayoutPanel1.Anchor")));
			this.flowLayoutPanel1.AutoScroll = ((bool)(resources.GetObject("flowLayoutPanel1.AutoScroll")));
			this.flowLayoutPanel1.AutoSize = ((bool)(resources.GetObject("flowLayoutPanel1.AutoSize")));
			this.flowLayoutPanel1.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("flowLayoutPanel1.AutoSizeMode")));
			this.flowLayoutPanel1.BackgroundImage = null;
			this.flowLayoutPanel1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("flowLayoutPanel1.BackgroundImageLayout")));
			this.flowLayoutPanel1.Controls.Add(this.rbBorderSimple);
			this.flowLayoutPanel1.Controls.Add(this.rbBorderPolaroid);
			this.flowLayoutPanel1.Controls.Add(this.rbBorderWhite);
			this.flowLayoutPanel1.Controls.Add(this.rbBorderTorn);
			this.flowLayoutPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("flowLayoutPanel1.Dock")));
			this.flowLayoutPanel1.FlowDirection = ((System.Windows.Forms.FlowDirection)(resources.GetObject("flowLayoutPanel1.FlowDirection")));
			this.flowLayoutPanel1.Font = null;
			this.flowLayoutPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("flowLayoutPanel1.ImeMode")));
			this.flowLayoutPanel1.Location = ((System.Drawing.Point)(resources.GetObject("flowLayoutPanel1.Location")));
			this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(200, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("flowLayoutPanel1.RightToLeft")));
			this.flowLayoutPanel1.Size = ((System.Drawing.Size)(resources.GetObject("flowLayoutPanel1.Size")));
			this.flowLayoutPanel1.TabIndex = ((int)(resources.GetObject("flowLayoutPanel1.TabIndex")));
			this.toolTip1.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
			this.flowLayoutPanel1.WrapContents = ((bool)(resources.GetObject("flowLayoutPanel1.WrapContents")));
			// 
			// rbBorderSimple
			// 
			this.rbBorderSimple.AccessibleDescription = null;
			this.rbBorderSimple.AccessibleName = null;
			this.rbBorderSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBorderSimple.Anchor")));
			this.rbBorderSimple.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBorderSimple.Appearance")));
			this.rbBorderSimple.AutoSize = ((bool)(resources.GetObject("rbBorderSimple.AutoSize")));
			this.rbBorderSimple.BackgroundImage = null;
			this.rbBorderSimple.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBorderSimple.BackgroundImageLayout")));
			this.rbBorderSimple.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderSimple.CheckAlign")));
			this.rbBorderSimple.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBorderSimple.Dock")));
			this.rbBorderSimple.Enabled = ((bool)(resources.GetObject("rbBorderSimple.Enabled")));
			this.rbBorderSimple.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBorderSimple.FlatStyle")));
			this.rbBorderSimple.Font = null;
			this.rbBorderSimple.Image = ((System.Drawing.Image)(resources.GetObject("rbBorderSimple.Image")));
			this.rbBorderSimple.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderSimple.ImageAlign")));
			this.rbBorderSimple.ImageIndex = ((int)(resources.GetObject("rbBorderSimple.ImageIndex")));
			this.rbBorderSimple.ImageKey = resources.GetString("rbBorderSimple.ImageKey");
			this.rbBorderSimple.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBorderSimple.ImeMode")));
			this.rbBorderSimple.Location = ((System.Drawing.Point)(resources.GetObject("rbBorderSimple.Location")));
			this.rbBorderSimple.Name = "rbBorderSimple";
			this.rbBorderSimple.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBorderSimple.RightToLeft")));
			this.rbBorderSimple.Size = ((System.Drawing.Size)(resources.GetObject("rbBorderSimple.Size")));
			this.rbBorderSimple.TabIndex = ((int)(resources.GetObject("rbBorderSimple.TabIndex")));
			this.rbBorderSimple.TabStop = true;
			this.rbBorderSimple.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderSimple.TextAlign")));
			this.rbBorderSimple.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBorderSimple.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBorderSimple, resources.GetString("rbBorderSimple.ToolTip"));
			this.rbBorderSimple.UseVisualStyleBackColor = true;
			this.rbBorderSimple.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// rbBorderPolaroid
			// 
			this.rbBorderPolaroid.AccessibleDescription = null;
			this.rbBorderPolaroid.AccessibleName = null;
			this.rbBorderPolaroid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBorderPolaroid.Anchor")));
			this.rbBorderPolaroid.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBorderPolaroid.Appearance")));
			this.rbBorderPolaroid.AutoSize = ((bool)(resources.GetObject("rbBorderPolaroid.AutoSize")));
			this.rbBorderPolaroid.BackgroundImage = null;
			this.rbBorderPolaroid.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBorderPolaroid.BackgroundImageLayout")));
			this.rbBorderPolaroid.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderPolaroid.CheckAlign")));
			this.rbBorderPolaroid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBorderPolaroid.Dock")));
			this.rbBorderPolaroid.Enabled = ((bool)(resources.GetObject("rbBorderPolaroid.Enabled")));
			this.rbBorderPolaroid.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBorderPolaroid.FlatStyle")));
			this.rbBorderPolaroid.Font = null;
			this.rbBorderPolaroid.Image = ((System.Drawing.Image)(resources.GetObject("rbBorderPolaroid.Image")));
			this.rbBorderPolaroid.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderPolaroid.ImageAlign")));
			this.rbBorderPolaroid.ImageIndex = ((int)(resources.GetObject("rbBorderPolaroid.ImageIndex")));
			this.rbBorderPolaroid.ImageKey = resources.GetString("rbBorderPolaroid.ImageKey");
			this.rbBorderPolaroid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBorderPolaroid.ImeMode")));
			this.rbBorderPolaroid.Location = ((System.Drawing.Point)(resources.GetObject("rbBorderPolaroid.Location")));
			this.rbBorderPolaroid.Name = "rbBorderPolaroid";
			this.rbBorderPolaroid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBorderPolaroid.RightToLeft")));
			this.rbBorderPolaroid.Size = ((System.Drawing.Size)(resources.GetObject("rbBorderPolaroid.Size")));
			this.rbBorderPolaroid.TabIndex = ((int)(resources.GetObject("rbBorderPolaroid.TabIndex")));
			this.rbBorderPolaroid.TabStop = true;
			this.rbBorderPolaroid.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderPolaroid.TextAlign")));
			this.rbBorderPolaroid.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBorderPolaroid.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBorderPolaroid, resources.GetString("rbBorderPolaroid.ToolTip"));
			this.rbBorderPolaroid.UseVisualStyleBackColor = true;
			this.rbBorderPolaroid.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// rbBorderWhite
			// 
			this.rbBorderWhite.AccessibleDescription = null;
			this.rbBorderWhite.AccessibleName = null;
			this.rbBorderWhite.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBorderWhite.Anchor")));
			this.rbBorderWhite.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBorderWhite.Appearance")));
			this.rbBorderWhite.AutoSize = ((bool)(resources.GetObject("rbBorderWhite.AutoSize")));
			this.rbBorderWhite.BackgroundImage = null;
			this.rbBorderWhite.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBorderWhite.BackgroundImageLayout")));
			this.rbBorderWhite.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderWhite.CheckAlign")));
			this.rbBorderWhite.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBorderWhite.Dock")));
			this.rbBorderWhite.Enabled = ((bool)(resources.GetObject("rbBorderWhite.Enabled")));
			this.rbBorderWhite.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBorderWhite.FlatStyle")));
			this.rbBorderWhite.Font = null;
			this.rbBorderWhite.Image = ((System.Drawing.Image)(resources.GetObject("rbBorderWhite.Image")));
			this.rbBorderWhite.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderWhite.ImageAlign")));
			this.rbBorderWhite.ImageIndex = ((int)(resources.GetObject("rbBorderWhite.ImageIndex")));
			this.rbBorderWhite.ImageKey = resources.GetString("rbBorderWhite.ImageKey");
			this.rbBorderWhite.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBorderWhite.ImeMode")));
			this.rbBorderWhite.Location = ((System.Drawing.Point)(resources.GetObject("rbBorderWhite.Location")));
			this.rbBorderWhite.Name = "rbBorderWhite";
			this.rbBorderWhite.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBorderWhite.RightToLeft")));
			this.rbBorderWhite.Size = ((System.Drawing.Size)(resources.GetObject("rbBorderWhite.Size")));
			this.rbBorderWhite.TabIndex = ((int)(resources.GetObject("rbBorderWhite.TabIndex")));
			this.rbBorderWhite.TabStop = true;
			this.rbBorderWhite.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderWhite.TextAlign")));
			this.rbBorderWhite.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBorderWhite.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBorderWhite, resources.GetString("rbBorderWhite.ToolTip"));
			this.rbBorderWhite.UseVisualStyleBackColor = true;
			this.rbBorderWhite.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// rbBorderTorn
			// 
			this.rbBorderTorn.AccessibleDescription = null;
			this.rbBorderTorn.AccessibleName = null;
			this.rbBorderTorn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbBorderTorn.Anchor")));
			this.rbBorderTorn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbBorderTorn.Appearance")));
			this.rbBorderTorn.AutoSize = ((bool)(resources.GetObject("rbBorderTorn.AutoSize")));
			this.rbBorderTorn.BackgroundImage = null;
			this.rbBorderTorn.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("rbBorderTorn.BackgroundImageLayout")));
			this.rbBorderTorn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderTorn.CheckAlign")));
			this.rbBorderTorn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbBorderTorn.Dock")));
			this.rbBorderTorn.Enabled = ((bool)(resources.GetObject("rbBorderTorn.Enabled")));
			this.rbBorderTorn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbBorderTorn.FlatStyle")));
			this.rbBorderTorn.Font = null;
			this.rbBorderTorn.Image = ((System.Drawing.Image)(resources.GetObject("rbBorderTorn.Image")));
			this.rbBorderTorn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderTorn.ImageAlign")));
			this.rbBorderTorn.ImageIndex = ((int)(resources.GetObject("rbBorderTorn.ImageIndex")));
			this.rbBorderTorn.ImageKey = resources.GetString("rbBorderTorn.ImageKey");
			this.rbBorderTorn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbBorderTorn.ImeMode")));
			this.rbBorderTorn.Location = ((System.Drawing.Point)(resources.GetObject("rbBorderTorn.Location")));
			this.rbBorderTorn.Name = "rbBorderTorn";
			this.rbBorderTorn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbBorderTorn.RightToLeft")));
			this.rbBorderTorn.Size = ((System.Drawing.Size)(resources.GetObject("rbBorderTorn.Size")));
			this.rbBorderTorn.TabIndex = ((int)(resources.GetObject("rbBorderTorn.TabIndex")));
			this.rbBorderTorn.TabStop = true;
			this.rbBorderTorn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbBorderTorn.TextAlign")));
			this.rbBorderTorn.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("rbBorderTorn.TextImageRelation")));
			this.toolTip1.SetToolTip(this.rbBorderTorn, resources.GetString("rbBorderTorn.ToolTip"));
			this.rbBorderTorn.UseVisualStyleBackColor = true;
			this.rbBorderTorn.CheckedChanged += new System.EventHandler(this.ButtonCheckedChanged);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = null;
			this.panel1.AccessibleName = null;
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoSize = ((bool)(resources.GetObject("panel1.AutoSize")));
			this.panel1.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("panel1.AutoSizeMode")));
			this.panel1.BackgroundImage = null;
			this.panel1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("panel1.BackgroundImageLayout")));
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Font = null;
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
			// 
			// panel2
			// 
			this.panel2.AccessibleDescription = null;
			this.panel2.AccessibleName = null;
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
			this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
			this.panel2.AutoSize = ((bool)(resources.GetObject("panel2.AutoSize")));
			this.panel2.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("panel2.AutoSizeMode")));
			this.panel2.BackgroundImage = null;
			this.panel2.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("panel2.BackgroundImageLayout")));
			this.panel2.Controls.Add(this.bAddPictures);
			this.panel2.Controls.Add(this.bExit);
			this.panel2.Controls.Add(this.bSave);
			this.panel2.Controls.Add(this.bOption);
			this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
			this.panel2.Font = null;
			this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
			this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
			this.panel2.Name = "panel2";
			this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
			this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
			this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
			this.toolTip1.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
			// 
			// bAddPictures
			// 
			this.bAddPictures.AccessibleDescription = null;
			this.bAddPictures.AccessibleName = null;
			this.bAddPictures.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bAddPictures.Anchor")));
			this.bAddPictures.AutoSize = ((bool)(resources.GetObject("bAddPictures.AutoSize")));
			this.bAddPictures.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("bAddPictures.AutoSizeMode")));
			this.bAddPictures.BackgroundImage = null;
			this.bAddPictures.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("bAddPictures.BackgroundImageLayout")));
			this.bAddPictures.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bAddPictures.Dock")));
			this.bAddPictures.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bAddPictures.FlatStyle")));
			this.bAddPictures.Font = null;
			this.bAddPictures.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bAddPictures.ImageAlign")));
			this.bAddPictures.ImageIndex = ((int)(resources.GetObject("bAddPictures.ImageIndex")));
			this.bAddPictures.ImageKey = resources.GetString("bAddPictures.ImageKey");
			this.bAddPictures.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bAddPictures.ImeMode")));
			this.bAddPictures.Location = ((System.Drawing.Point)(resources.GetObject("bAddPictures.Location")));
			this.bAddPictures.Name = "bAddPictures";
			this.bAddPictures.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bAddPictures.RightToLeft")));
			this.bAddPictures.Size = ((System.Drawing.Size)(resources.GetObject("bAddPictures.Size")));
			this.bAddPictures.TabIndex = ((int)(resources.GetObject("bAddPictures.TabIndex")));
			this.bAddPictures.Text = resources.GetString("bAddPictures.Text");
			this.bAddPictures.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bAddPictures.TextAlign")));
			this.bAddPictures.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("bAddPictures.TextImageRelation")));
			this.toolTip1.SetToolTip(this.bAddPictures, resources.GetString("bAddPictures.ToolTip"));
			this.bAddPictures.UseVisualStyleBackColor = true;
			this.bAddPictures.Click += new System.EventHandler(this.AddPicturesButtonClick);
			// 
			// bExit
			// 
			this.bExit.AccessibleDescription = null;
			this.bExit.AccessibleName = null;
			this.bExit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bExit.Anchor")));
			this.bExit.AutoSize = ((bool)(resources.GetObject("bExit.AutoSize")));
			this.bExit.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("bExit.AutoSizeMode")));
			this.bExit.BackgroundImage = null;
			this.bExit.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("bExit.BackgroundImageLayout")));
			this.bExit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bExit.Dock")));
			this.bExit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bExit.FlatStyle")));
			this.bExit.Font = null;
			this.bExit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bExit.ImageAlign")));
			this.bExit.ImageIndex = ((int)(resources.GetObject("bExit.ImageIndex")));
			this.bExit.ImageKey = resources.GetString("bExit.ImageKey");
			this.bExit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bExit.ImeMode")));
			this.bExit.Location = ((System.Drawing.Point)(resources.GetObject("bExit.Location")));
			this.bExit.Name = "bExit";
			this.bExit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bExit.RightToLeft")));
			this.bExit.Size = ((System.Drawing.Size)(resources.GetObject("bExit.Size")));
			this.bExit.TabIndex = ((int)(resources.GetObject("bExit.TabIndex")));
			this.bExit.Text = resources.GetString("bExit.Text");
			this.bExit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bExit.TextAlign")));
			this.bExit.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("bExit.TextImageRelation")));
			this.toolTip1.SetToolTip(this.bExit, resources.GetString("bExit.ToolTip"));
			this.bExit.UseVisualStyleBackColor = true;
			this.bExit.Click += new System.EventHandler(this.BExitClick);
			// 
			// bSave
			// 
			this.bSave.AccessibleDescription = null;
			this.bSave.AccessibleName = null;
			this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bSave.Anchor")));
			this.bSave.AutoSize = ((bool)(resources.GetObject("bSave.AutoSize")));
			this.bSave.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("bSave.AutoSizeMode")));
			this.bSave.BackgroundImage = null;
			this.bSave.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("bSave.BackgroundImageLayout")));
			this.bSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bSave.Dock")));
			this.bSave.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bSave.FlatStyle")));
			this.bSave.Font = null;
			this.bSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bSave.ImageAlign")));
			this.bSave.ImageIndex = ((int)(resources.GetObject("bSave.ImageIndex")));
			this.bSave.ImageKey = resources.GetString("bSave.ImageKey");
			this.bSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bSave.ImeMode")));
			this.bSave.Location = ((System.Drawing.Point)(resources.GetObject("bSave.Location")));
			this.bSave.Name = "bSave";
			this.bSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bSave.RightToLeft")));
			this.bSave.Size = ((System.Drawing.Size)(resources.GetObject("bSave.Size")));
			this.bSave.TabIndex = ((int)(resources.GetObject("bSave.TabIndex")));
			this.bSave.Text = resources.GetString("bSave.Text");
			this.bSave.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bSave.TextAlign")));
			this.bSave.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("bSave.TextImageRelation")));
			this.toolTip1.SetToolTip(this.bSave, resources.GetString("bSave.ToolTip"));
			this.bSave.UseVisualStyleBackColor = true;
			this.bSave.Click += new System.EventHandler(this.SaveButtonClick);
			// 
			// bOption
			// 
			this.bOption.AccessibleDescription = null;
			this.bOption.AccessibleName = null;
			this.bOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bOption.Anchor")));
			this.bOption.AutoSize = ((bool)(resources.GetObject("bOption.AutoSize")));
			this.bOption.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("bOption.AutoSizeMode")));
			this.bOption.BackgroundImage = null;
			this.bOption.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("bOption.BackgroundImageLayout")));
			this.bOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bOption.Dock")));
			this.bOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bOption.FlatStyle")));
			this.bOption.Font = null;
			this.bOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bOption.ImageAlign")));
			this.bOption.ImageIndex = ((int)(resources.GetObject("bOption.ImageIndex")));
			this.bOption.ImageKey = resources.GetString("bOption.ImageKey");
			this.bOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bOption.ImeMode")));
			this.bOption.Location = ((System.Drawing.Point)(resources.GetObject("bOption.Location")));
			this.bOption.Name = "bOption";
			this.bOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bOption.RightToLeft")));
			this.bOption.Size = ((System.Drawing.Size)(resources.GetObject("bOption.Size")));
			this.bOption.TabIndex = ((int)(resources.GetObject("bOption.TabIndex")));
			this.bOption.Text = resources.GetString("bOption.Text");
			this.bOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bOption.TextAlign")));
			this.bOption.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("bOption.TextImageRelation")));
			this.toolTip1.SetToolTip(this.bOption, resources.GetString("bOption.ToolTip"));
			this.bOption.UseVisualStyleBackColor = true;
			this.bOption.Click += new System.EventHandler(this.BOptionClick);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
			this.openFileDialog.Multiselect = true;
			this.openFileDialog.Title = resources.GetString("openFileDialog.Title");
			// 
			// renderTimer
			// 
			this.renderTimer.Interval = 250;
			this.renderTimer.Tick += new System.EventHandler(this.RenderTimerTick);
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 10;
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 10;
			this.toolTip1.ReshowDelay = 2;
			this.toolTip1.ShowAlways = true;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.AccessibleDescription = null;
			this.contextMenuStrip1.AccessibleName = null;
			this.contextMenuStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("contextMenuStrip1.Anchor")));
			this.contextMenuStrip1.AutoSize = ((bool)(resources.GetObject("contextMenuStrip1.AutoSize")));
			this.contextMenuStrip1.BackgroundImage = null;
			this.contextMenuStrip1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("contextMenuStrip1.BackgroundImageLayout")));
			this.contextMenuStrip1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("contextMenuStrip1.Dock")));
			this.contextMenuStrip1.Font = null;
			this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(50, 50);
			this.contextMenuStrip1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("contextMenuStrip1.ImeMode")));
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuStrip1.RightToLeft")));
			this.contextMenuStrip1.Size = ((System.Drawing.Size)(resources.GetObject("contextMenuStrip1.Size")));
			this.toolTip1.SetToolTip(this.contextMenuStrip1, resources.GetString("contextMenuStrip1.ToolTip"));
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.AccessibleDescription = null;
			this.toolStripMenuItem1.AccessibleName = null;
			this.toolStripMenuItem1.AutoSize = ((bool)(resources.GetObject("toolStripMenuItem1.AutoSize")));
			this.toolStripMenuItem1.BackgroundImage = null;
			this.toolStripMenuItem1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("toolStripMenuItem1.BackgroundImageLayout")));
			this.toolStripMenuItem1.Enabled = ((bool)(resources.GetObject("toolStripMenuItem1.Enabled")));
			this.toolStripMenuItem1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("toolStripMenuItem1.ImageAlign")));
			this.toolStripMenuItem1.ImageScaling = ((System.Windows.Forms.ToolStripItemImageScaling)(resources.GetObject("toolStripMenuItem1.ImageScaling")));
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.RightToLeftAutoMirrorImage = ((bool)(resources.GetObject("toolStripMenuItem1.RightToLeftAutoMirrorImage")));
			this.toolStripMenuItem1.ShortcutKeyDisplayString = null;
			this.toolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)(resources.GetObject("toolStripMenuItem1.ShortcutKeys")));
			this.toolStripMenuItem1.ShowShortcutKeys = ((bool)(resources.GetObject("toolStripMenuItem1.ShowShortcutKeys")));
			this.toolStripMenuItem1.Size = ((System.Drawing.Size)(resources.GetObject("toolStripMenuItem1.Size")));
			this.toolStripMenuItem1.Text = resources.GetString("toolStripMenuItem1.Text");
			this.toolStripMenuItem1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("toolStripMenuItem1.TextAlign")));
			this.toolStripMenuItem1.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("toolStripMenuItem1.TextImageRelation")));
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = resources.GetString("saveFileDialog.Filter");
			this.saveFileDialog.Title = resources.GetString("saveFileDialog.Title");
			// 
			// MainForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleDimensions = ((System.Drawing.SizeF)(resources.GetObject("$this.AutoScaleDimensions")));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoSize = ((bool)(resources.GetObject("$this.AutoSize")));
			this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("$this.AutoSizeMode")));
			this.BackgroundImage = null;
			this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("$this.BackgroundImageLayout")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.toolStripContainer1);
			this.Font = null;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Name = "MainForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.RightToLeftLayout = ((bool)(resources.GetObject("$this.RightToLeftLayout")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormFormClosed);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
			this.gbBackground.ResumeLayout(false);
			this.gbBackground.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.gbDecorations.ResumeLayout(false);
			this.gbDecorations.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.gbBorders.ResumeLayout(false);
			this.gbBorders.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
#pragma warning restore 1591
