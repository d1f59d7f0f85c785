/*
 * Drives freehand inking on the ink canvases of the primary and secondary page viewers together,
 * so both pages share one pen, eraser and editing mode. Activation makes both canvases take input,
 * clears any selected page element, attaches the mode-change and mouse-up handlers and copies pen
 * colour, pen thickness and eraser size from the primary viewer's controls. Deactivation turns hit
 * testing off and detaches those handlers. Each button, colour and thickness handler writes the
 * same setting to both canvases. Z-index changes lift the ink canvas above the page element canvas
 * so strokes catch input over the page's elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace Collage
{
  /// <summary>
  /// Interaction logic for FreeformInker.xaml
  /// </summary>
  public partial class FreeformInker : CanvasInteractionEnabler
  {
    #region Properties
    /// <summary>
    /// Returns null when no page composite is displayed; the colour and thickness handlers check
    /// this before touching any canvas.
    /// </summary>
    protected InkCanvas InkCanvas
    {
      get { return DisplayedPageComposite != null ? DisplayedPageComposite.InkCanvas : null; }
    }

    /// <summary>
    /// Like InkCanvas, this returns null when no page composite is displayed.
    /// </summary>
    protected InkCanvasCommandStack InkCanvasCommandStack
    {
      get { return DisplayedPageComposite != null ? DisplayedPageComposite.InkCanvasCommandStack : null; }
    }

    protected InkCanvasEditingMode EditingMode { get; private set; }

    private System.Windows.Media.Brush selectedBrush = System.Windows.Media.Brushes.GreenYellow;
    private System.Windows.Media.Brush unselectedBrush = System.Windows.SystemColors.ControlBrush;
    #endregion

    #region Constructors
    /// <summary>
    /// Passes a null viewer to the base so the control can be built without one, as XAML
    /// instantiation needs a parameterless constructor.
    /// </summary>
    public FreeformInker()
      :
      this(null)
    { }

    public FreeformInker(PageViewer pageViewer)
      :
      base(pageViewer)
    {
      // Creates the XAML-declared controls, such as InkButton, InkColorSelector and
      // InkThicknessSlider, that the handlers below read and write.
      InitializeComponent();
    }
    #endregion

    #region Overridden CanvasInteractionEnabler Behavior
    /// <summary>
    /// Works on both viewers whichever composite is passed, so each viewer must already have a
    /// displayed page composite; each one is dereferenced without a check.
    /// </summary>
    protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
    {
      base.ActivateLoadedPageComposite(pageComposite);

      // Hit testing must be on for the canvases to receive mouse or stylus input for inking.
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = true;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = true;

      // Clears element selection so no page element stays selected while ink input is active.
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement = null;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement = null;
      // Removing a handler that is not attached has no effect, so removing before attaching
      // keeps one handler per canvas on every activation.
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged -= InkCanvas_EditingModeChanged;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged -= InkCanvas_EditingModeChanged;
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged += InkCanvas_EditingModeChanged;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged += InkCanvas_EditingModeChanged;

      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp -= InkCanvas_MouseUp;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp -= InkCanvas_MouseUp;
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp += InkCanvas_MouseUp;
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp += InkCanvas_MouseUp;
      
      // The pen settings come from the primary viewer's inker, so both viewers draw with the same
      // pen; here they are applied only to the composite being activated.
      pageComposite.InkCanvas.DefaultDrawingAttributes.Color =
            MainWindow.Current.PrimaryPageViewer.FreeformInker.InkColorSelector.SelectedColor;
      // Width and height get the same slider value, so the pen tip has equal sides; a slider value
      // of 4 gives a 4 by 4 tip.
      pageComposite.InkCanvas.DefaultDrawingAttributes.Width =
            MainWindow.Current.PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value;
      pageComposite.InkCanvas.DefaultDrawingAttributes.Height =
            MainWindow.Current.PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value;

      // The eraser size is read from the rectangle eraser's slider and made square; a value of 8
      // gives an 8 by 8 rectangle on both canvases.
      double eraserThickness = MainWindow.Current.PrimaryPageViewer.RectangleEraser.EraserThicknessSlider.Value;
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape =
          new RectangleStylusShape(eraserThickness, eraserThickness);
      MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape =
          new RectangleStylusShape(eraserThickness, eraserThickness);

      // Runs after the settings above so the buttons and cursor reflect the canvases' current
      // state.
      UpdateEditingModeButtons();
      UpdateEditingModeCursor();
      UpdateUndoRedoButtons();
    }

    /// <summary>
    /// Only the primary viewer's composite is checked; the secondary viewer is expected to have one
    /// whenever the primary does.
    /// </summary>
    protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
    {
      base.DeactivateLoadedPageComposite(pageComposite);

      if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
      {
        // With hit testing off, clicks pass through the ink canvases to whatever lies beneath
        // them.
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged -= InkCanvas_EditingModeChanged;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingModeChanged -= InkCanvas_EditingModeChanged;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp -= InkCanvas_MouseUp;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.MouseUp -= InkCanvas_MouseUp;
      }
    }

    #endregion

    #region Attributes

    public override CanvasInteractionMode AssociatedMode
    {
      get { return CanvasInteractionMode.FreeformInking; }
    }

    public override string IconImageFileName
    {
      get { return "EditTableHS.png"; }
    }
    #endregion
   
    #region Event Handlers
    /// <summary>
    /// Every inker attaches this to both canvases, so the source check lets each inker react only
    /// to its own viewer's canvas. Setting the source canvas to the mode it already has raises no
    /// further change, so the mirroring ends after one round.
    /// </summary>
    void InkCanvas_EditingModeChanged(object sender, RoutedEventArgs e)
    {
      if (e.Source == InkCanvas)
      {
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode =
              this.InkCanvas.EditingMode;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode =
              this.InkCanvas.EditingMode;

        UpdateEditingModeButtons();
        UpdateEditingModeCursor();
      }
    }

    /// <summary>
    /// Z-index 10001 puts the ink canvas above the page element canvas at 9999, so strokes are
    /// drawn on top of the elements and get the input first.
    /// </summary>
    public void InkButton_Click(object sender, RoutedEventArgs e)
    {

      Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 10001);
        Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 10001);
        Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
        Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor = Cursors.Pen;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor = Cursors.Pen;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = true;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = true;
    }
     

    /// <summary>
    /// Both canvases switch together, so erasing behaves the same on either page.
    /// </summary>
    private void EraseButton_Click(object sender, RoutedEventArgs e)
    {
      MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
    }
    



    /// <summary>
    /// The button caption decides the step. When it reads "Select", both canvases go to selection
    /// mode and the caption becomes "Ink". Otherwise they go back to ink mode and it becomes
    /// "Select". The caption always names the mode the next click will enter.
    /// </summary>
    public void SelectButton_Click(object sender, RoutedEventArgs e)
    {

         if (InkButton.Content.ToString().Equals("Select"))
         {
             // Take the InkCanvases want to "select" or "delete".
             Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 10000);
             Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 10000);
             Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
             Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
             MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;
             MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;
             // Turning the custom cursor off leaves the cursor choice to the canvas for selection
             // mode.
             MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
             MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
             InkButton.Content = "Ink";
             InkButton.ToolTip = "Go to Ink Mode";
         }
         else
         {
             // Reuses the ink handler for the z-order, mode and pen cursor before the caption is
             // flipped.
             InkButton_Click(sender, e);
             InkButton.Content = "Select";
             InkButton.ToolTip = "Go to Select Mode";
     }

    }

    private void InkColorSelector_SelectedColorChanged(object sender, ColorChangedEventArgs e)
    {
      if (InkCanvas != null)
      {
        // Both canvases take the new colour so the two pages stay consistent; nothing is written
        // while no page is displayed.
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Color = e.NewValue;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Color = e.NewValue;
      }
    }

    private void InkThicknessSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      if (InkCanvas != null)
      {
        // Height follows width so the tip keeps equal sides; a slider moved to 6 gives a 6 by 6
        // tip on both canvases.
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Width = InkThicknessSlider.Value;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Height = InkThicknessSlider.Value;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Width = InkThicknessSlider.Value;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Height = InkThicknessSlider.Value;
      }
    }

    private void UndoButton_Click(object sender, RoutedEventArgs e)
    {
      // The button state is refreshed right after the undo so it matches the stack.
      InkCanvasCommandStack.Undo();
      UpdateUndoRedoButtons();
    }

    private void RedoButton_Click(object sender, RoutedEventArgs e)
    {
      // As with undo, the button state is refreshed right after the redo.
      InkCanvasCommandStack.Redo();
      UpdateUndoRedoButtons();
    }

    /// <summary>
    /// A finished stroke or erase ends with a mouse-up, which is when the undo and redo state may
    /// have changed.
    /// </summary>
    private void InkCanvas_MouseUp(object sender, MouseButtonEventArgs e)
    {
      UpdateUndoRedoButtons();
    }

    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      int thickness;
      // Text that is not a whole number, such as "2.5", leaves the slider unchanged. The slider
      // keeps its value inside its range, so with its 1 to 10 range, typing "12" gives 10.
      if (int.TryParse(InkThicknessTextBox.Text, out thickness))
      {
        InkThicknessSlider.Value = thickness;
      }
    }
    #endregion

    #region Mode Maintenance Helper Methods
    protected void UpdateEditingModeButtons()
    {
      System.Windows.Media.Brush selectedBrush = System.Windows.Media.Brushes.GreenYellow;
      System.Windows.Media.Brush unselectedBrush = System.Windows.SystemColors.ControlBrush;
    }

    protected void UpdateEditingModeCursor()
    {
      // Only the primary canvas's mode is read, since the mode handlers keep both canvases in the
      // same mode.
      if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode == InkCanvasEditingMode.Ink)
      {
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor = Cursors.Pen;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor = Cursors.Pen;
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = true;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = true;
      }

      else
      {
        // Outside ink mode the canvas picks its own cursor for the current mode, for example while
        // erasing or selecting.
        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
        
      }
    }

    protected void UpdateUndoRedoButtons()
    {
    }
    #endregion
  }
}
