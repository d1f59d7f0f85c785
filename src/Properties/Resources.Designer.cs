namespace Collage.Properties {

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Collage.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static System.Drawing.Bitmap AlignTableCellMiddleCenterHS {
			get {
				object obj = ResourceManager.GetObject("AlignTableCellMiddleCenterHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Blank1200 {
			get {
				object obj = ResourceManager.GetObject("Blank1200", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Blank800 {
			get {
				object obj = ResourceManager.GetObject("Blank800", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap blankSlide {
			get {
				object obj = ResourceManager.GetObject("blankSlide", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap BringToFrontHS {
			get {
				object obj = ResourceManager.GetObject("BringToFrontHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap CollapseSpaceHSRotated {
			get {
				object obj = ResourceManager.GetObject("CollapseSpaceHSRotated", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap CopyHS {
			get {
				object obj = ResourceManager.GetObject("CopyHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap cursor {
			get {
				object obj = ResourceManager.GetObject("cursor", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap cursors {
			get {
				object obj = ResourceManager.GetObject("cursors", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap curtain {
			get {
				object obj = ResourceManager.GetObject("curtain", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap deck {
			get {
				object obj = ResourceManager.GetObject("deck", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap DeleteHS {
			get {
				object obj = ResourceManager.GetObject("DeleteHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap DisplayInColorHS {
			get {
				object obj = ResourceManager.GetObject("DisplayInColorHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap EditTableHS {
			get {
				object obj = ResourceManager.GetObject("EditTableHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Eraser {
			get {
				object obj = ResourceManager.GetObject("Eraser", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap eraser_1 {
			get {
				object obj = ResourceManager.GetObject("eraser_1", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap eraser_2 {
			get {
				object obj = ResourceManager.GetObject("eraser_2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap eraser_3 {
			get {
				object obj = ResourceManager.GetObject("eraser_3", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap eraser_4 {
			get {
				object obj = ResourceManager.GetObject("eraser_4", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ExpandSpaceHSRotated {
			get {
				object obj = ResourceManager.GetObject("ExpandSpaceHSRotated", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FillDownHS {
			get {
				object obj = ResourceManager.GetObject("FillDownHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FillLeftHS {
			get {
				object obj = ResourceManager.GetObject("FillLeftHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FillRightHS {
			get {
				object obj = ResourceManager.GetObject("FillRightHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FillUpHS {
			get {
				object obj = ResourceManager.GetObject("FillUpHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap FontDialogHS {
			get {
				object obj = ResourceManager.GetObject("FontDialogHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Icon FourBox {
			get {
				object obj = ResourceManager.GetObject("FourBox", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap hanging_rope {
			get {
				object obj = ResourceManager.GetObject("hanging_rope", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap HighlightHS {
			get {
				object obj = ResourceManager.GetObject("HighlightHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap highlightsm {
			get {
				object obj = ResourceManager.GetObject("highlightsm", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap InsertHyperlinkHS {
			get {
				object obj = ResourceManager.GetObject("InsertHyperlinkHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap left {
			get {
				object obj = ResourceManager.GetObject("left", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap NewDocumentHS {
			get {
				object obj = ResourceManager.GetObject("NewDocumentHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap NewSlide {
			get {
				object obj = ResourceManager.GetObject("NewSlide", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap openDeck1 {
			get {
				object obj = ResourceManager.GetObject("openDeck1", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap openHS {
			get {
				object obj = ResourceManager.GetObject("openHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Icon Presenter {
			get {
				object obj = ResourceManager.GetObject("Presenter", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Rect {
			get {
				object obj = ResourceManager.GetObject("Rect", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Rectangle {
			get {
				object obj = ResourceManager.GetObject("Rectangle", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap rectangledrawing {
			get {
				object obj = ResourceManager.GetObject("rectangledrawing", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap rectangledrawings {
			get {
				object obj = ResourceManager.GetObject("rectangledrawings", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Rectangles {
			get {
				object obj = ResourceManager.GetObject("Rectangles", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap right {
			get {
				object obj = ResourceManager.GetObject("right", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap save {
			get {
				object obj = ResourceManager.GetObject("save", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap saveHS {
			get {
				object obj = ResourceManager.GetObject("saveHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap select {
			get {
				object obj = ResourceManager.GetObject("select", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap SendToBackHS {
			get {
				object obj = ResourceManager.GetObject("SendToBackHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap stop {
			get {
				object obj = ResourceManager.GetObject("stop", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Textbox {
			get {
				object obj = ResourceManager.GetObject("Textbox", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap ThumbnailLoadingHS {
			get {
				object obj = ResourceManager.GetObject("ThumbnailLoadingHS", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
