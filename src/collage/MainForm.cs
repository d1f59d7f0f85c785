/*
 * Interactive collage editor: image files become Picture objects placed at random, and the whole
 * collage is rendered into one off-screen bitmap that the preview box paints and that Save writes
 * to disk. Mouse handlers on the preview box pick a picture by its transformed region and drag it
 * in move, rotate-and-scale or shear mode. During a drag only pending delta fields change, and
 * they are folded into the picture on mouse up. Rendering runs in passes of rising quality: drags
 * use nearest-neighbour without decorations, then renderTimer re-renders at Low and
 * HighQualityBicubic once editing stops. Output size and window placement are read from an ini
 * file on load and written back on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

namespace collage
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public partial class MainForm : Form
	{
		#region Dll functions
		/// <summary>
		/// Win32 ini-file helpers; used only by MainFormLoad and MainFormFormClosed for the
		/// "Collage" section of collageplus.ini under CommonAppDataPath.
		/// </summary>
		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
		#endregion
		
		#region Constants
		/// <summary>
		/// Fallback output size, used when the ini gives a value below 1.
		/// </summary>
		const int DEFAULT_OUTPUT_WIDTH = 1024;
		const int DEFAULT_OUTPUT_HEIGHT = 768;
		/// <summary>
		/// Handle diameter in preview pixels; hit tests compare against half of it with strict
		/// integer "&lt;", so a press counts within 7 pixels of a handle centre on each axis.
		/// </summary>
		const int ANCHOR_SIZE = 16;
		const int ANCHOR_BORDER_SIZE = 2;
		/// <summary>
		/// Guard for near-zero lengths in ComputeResizeRotation and ComputeAngle.
		/// </summary>
		const float EPSILON = 0.01f;
		
		/// <summary>
		/// Edit-mode values held in editing; C# string == compares contents, so these act as an
		/// enum.
		/// </summary>
		const string EDITION_MOVE_STRING = "move";
		const string EDITION_RESIZE_ROTATE_STRING = "rotate'n'scale";
		const string EDITION_SHEAR_STRING = "shear";
		const string EDITION_NONE_STRING = "none";
		
		/// <summary>
		/// Folder named "resources" beside the executable, with a trailing separator so file names
		/// can be appended directly.
		/// </summary>
		public static string resourcesPath =
			Path.Combine(Application.StartupPath, "resources") + Path.DirectorySeparatorChar;
		#endregion
		
		#region Variables
		/// <summary>
		/// List order is draw order: index 0 is drawn first and so lies at the bottom. Hit testing
		/// scans from the end so the topmost picture wins, and the mouse wheel reorders entries.
		/// </summary>
		private List<Picture> pictures = new List<Picture>();
		/// <summary>
		/// Size of previewBuffer and of the preview box; changed by the options dialog and the ini
		/// settings.
		/// </summary>
		private int outputWidth = DEFAULT_OUTPUT_WIDTH,
					outputHeight = DEFAULT_OUTPUT_HEIGHT;
		/// <summary>
		/// Picture whose handles are painted, which the pending deltas apply to, and which the
		/// border and decoration controls edit.
		/// </summary>
		private Picture selectedPic = null;
		/// <summary>
		/// Rendered collage in 32bpp RGB with no alpha; Save writes this bitmap directly.
		/// </summary>
		private Bitmap previewBuffer;
		private Color bgColor = Color.Black;
		/// <summary>
		/// Gradient end colours: with LinearGradientMode.Vertical bgColor1 is at the top and
		/// bgColor2 at the bottom.
		/// </summary>
		private Color bgColor1 = Color.Black;
		private Color bgColor2 = Color.DarkOrange;
		
		/// <summary>
		/// Quality of the last render; RenderTimerTick reads it to pick the next pass.
		/// </summary>
		private InterpolationMode lastRenderQuality = InterpolationMode.NearestNeighbor;
		
		private string editing = EDITION_NONE_STRING;
		private Point dragStartPoint = new Point(0,0), 
					  dragCurrentPoint = new Point(0,0);
		/// <summary>
		/// Pending drag transform of selectedPic, at identity (0 offsets, 0 rotation, scale 1, 0
		/// shear) between drags; ComputePreviewBuffer adds it only to the selected picture.
		/// </summary>
		private int currentDeltaX = 0;
		private int currentDeltaY = 0;
		private float currentDeltaR = 0;
		private float currentDeltaS = 1;
		private float currentDeltaShX = 0;
		private float currentDeltaShY = 0;
		
		/// <summary>
		/// Gates wheel reordering so it happens only while the pointer is over the preview.
		/// </summary>
		private bool mouseInPreviewBox;
		
		/// <summary>
		/// Text drawn centred over the preview by PreviewBoxPaint; the empty string means no
		/// message.
		/// </summary>
		private string updating = "";
		
		private ColorBlend dropShadowColorBlend;
		
		/// <summary>
		/// Border name given to newly added pictures; replaced by LoadingForm defaults in
		/// MainFormLoad.
		/// </summary>
		private string deco = Border.getPolaroidBorder().sName;
		private bool shadow = true;
		private bool reflect = false;
		/// <summary>
		/// Set on every render and cleared after a save; BExitClick offers to save while it is
		/// true.
		/// </summary>
		private bool modified = true;
		
		/// <summary>
		/// Picture used as background. It is hidden from the collage while chosen and unhidden when
		/// another background or mode is picked.
		/// </summary>
		private Picture bgImage;
		
		/// <summary>
		/// Full-size bitmap loaded from bgImage's file, drawn cropped behind the pictures; disposed
		/// whenever replaced.
		/// </summary>
		private Image bgBuffer;
		private Assembly assembly;
		/// <summary>
		/// True while SelectionChanged writes control states, so ButtonCheckedChanged ignores the
		/// events those writes raise.
		/// </summary>
		private bool updatingOptions;
		
	    /// <summary>
	    /// Static, and assigned only in this constructor, so any static user needs a MainForm built
	    /// first.
	    /// </summary>
	    public static ResourceManager resourceManager;
		
		#endregion
		
		#region Methods
		
		public MainForm()
		{
			// The resource manager is created before InitializeComponent and the tooltip calls
			// below that read strings from it.
			assembly = this.GetType().Assembly;
			//we can access resources here
			resourceManager = new ResourceManager("Collage.collage", assembly);
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Buffer starts at the default size; MainFormLoad may resize it from ini values
			// through resizePreviewBox.
			previewBuffer = new Bitmap(outputWidth, outputHeight, PixelFormat.Format32bppRgb);
			
			this.previewBox.SetBounds(0, 0, DEFAULT_OUTPUT_WIDTH, DEFAULT_OUTPUT_HEIGHT);
			
			// The wheel is hooked on the form, not the picture box; mouseInPreviewBox limits it to
			// the preview.
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MainFormMouseWheel);
			
			//Colors
			this.dropShadowColorBlend = new ColorBlend(3);
			this.dropShadowColorBlend.Colors[0] = Color.Transparent;
			this.dropShadowColorBlend.Colors[1] = Color.FromArgb(128, Color.Black);
			this.dropShadowColorBlend.Colors[2] = Color.FromArgb(255, Color.Black);
			// Blend stops: transparent at 0, half-opaque black at 0.1, opaque black at 1.
			this.dropShadowColorBlend.Positions = new float[] { 0.0f, 0.1f, 1f };
			
			//Tooltips
			this.toolTip1.SetToolTip(this.rbBorderSimple,resourceManager.GetString("rbBorderSimple.tooltip"));
			// These localized tooltips replace those set from form resources in
			// InitializeComponent.
			this.toolTip1.SetToolTip(this.rbBorderPolaroid,resourceManager.GetString("rbBorderPolaroid.tooltip"));
			this.toolTip1.SetToolTip(this.rbBorderWhite,resourceManager.GetString("rbBorderWhite.tooltip"));
			this.toolTip1.SetToolTip(this.rbBorderTorn,resourceManager.GetString("rbBorderTorn.tooltip"));
			
			this.toolTip1.SetToolTip(this.cbDecoShadow,resourceManager.GetString("cbDecoShadow.tooltip"));
			this.toolTip1.SetToolTip(this.cbDecoGlossy,resourceManager.GetString("cbDecoGlossy.tooltip"));
			this.toolTip1.SetToolTip(this.cbDecoPaperClip,resourceManager.GetString("cbDecoPaperClip.tooltip"));
			this.toolTip1.SetToolTip(this.cbDecoScotch,resourceManager.GetString("cbDecoScotch.tooltip"));
			this.toolTip1.SetToolTip(this.cbDecoReflection,resourceManager.GetString("cbDecoReflection.tooltip"));

			this.toolTip1.SetToolTip(this.rbBackgroundFill,resourceManager.GetString("rbBackgroundFill.tooltip"));
			this.toolTip1.SetToolTip(this.rbBackgroundGradient,resourceManager.GetString("rbBackgroundGradient.tooltip"));
			this.toolTip1.SetToolTip(this.rbBackgroundPicture,resourceManager.GetString("rbBackgroundPicture.tooltip"));
			
			//Preview box font
			this.previewBox.Font = new Font("Calibri", 11, FontStyle.Bold);
		}
		
		#region Add pictures and udpating
		/// <summary>
		/// Multi-select file dialog; the filter is reset on each click, and accepted files are
		/// added with the current default border, shadow and reflection.
		/// </summary>
		void AddPicturesButtonClick(object sender, EventArgs e)
		{
			this.openFileDialog.InitialDirectory = "My Pictures";
			this.openFileDialog.Filter = "Image Files (*.BMP;*.JPG;*.PNG;*.GIF)|*.bmp;*.jpg;*.gif;*.png|All files (*.*)|*.*";
			
			if(this.openFileDialog.ShowDialog() == DialogResult.OK) {
				this.addPictures(this.openFileDialog.FileNames,this.deco,this.shadow,this.reflect);
			}
		}
		
		/// <summary>
		/// Sets the message and forces a synchronous repaint, so the text shows during long
		/// blocking work on the UI thread; pass "" to clear it.
		/// </summary>
		void UpdateMessage(String message)
		{
			this.updating = message;
			this.Update();
			this.Refresh();

		}
		
		/// <summary>
		/// Loads each file as a Picture with random placement: posX and posY in 200..699
		/// (Next(500)+200), rotation -50..49 degrees, scale 1, no shear. One Low render follows the
		/// loop, which also arms renderTimer for the bicubic pass.
		/// </summary>
		void addPictures(String[] fileNames,string decoration, bool shadow, bool reflection)
		{
			Random random = new Random();
			int i = 0;
			
			// The context menu is rebuilt here as a list of loaded picture names and thumbnails.
			contextMenuStrip1.Items.Clear();
			
			foreach(String fileName in fileNames) {
				
				this.UpdateMessage(
					String.Format(
						resourceManager.GetString("mLoadingPicture.message"),
						++i, fileNames.Length));
				
				Picture picture = new Picture(fileName,
				 	random.Next(500)+200,
				 	random.Next(500)+200,
				 	random.Next(100)-50, 1, 0, 0,
				Border.fromName(decoration),
				shadow,reflection);
				
				this.pictures.Add(picture);
				
				ToolStripItem tsi = this.contextMenuStrip1.Items.Add(picture.shortFileName);
				tsi.Image = picture.thumbnail;
				
			}
			this.ComputePreviewBuffer(InterpolationMode.Low);
			this.UpdateMessage("");

		}
		#endregion
		
		#region Drawing
		/// <summary>
		/// Fills a rounded rectangle from a closed path of four edge lines and four quarter arcs;
		/// each arc sits in a 2*radius square at a corner, starting at 270 degrees on the top-right
		/// corner and going clockwise.
		/// </summary>
		void FillRoundRect(System.Drawing.Graphics g, System.Drawing.Brush b, float X, float Y, float width, float height, float radius)
		{
		    System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

		    gp.AddLine(X + radius, Y, X + width - (radius * 2), Y);

		    gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);

		    gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));

		    gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);

		    gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);

		    gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);

		    gp.AddLine(X, Y + height - (radius * 2), X, Y + radius);

		    gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);

		    gp.CloseFigure();

		    g.FillPath(b, gp);

		    gp.Dispose();
		}
		
		/// <summary>
		/// Redraws the whole collage into previewBuffer at the given interpolation mode: background
		/// first, then each visible picture in list order, which also refreshes each picture's
		/// handle points and hit region.
		/// </summary>
		private void ComputePreviewBuffer(InterpolationMode im)
		{
			modified = true;
			
			this.lastRenderQuality = im;
			// Any pass below bicubic arms renderTimer so a better pass follows; a bicubic pass
			// leaves it alone, which ends the chain.
			if(im != InterpolationMode.HighQualityBicubic)
				 this.renderTimer.Enabled = true;

			//create a new graphics objet from the buffer image
			Graphics g = Graphics.FromImage(this.previewBuffer);
			g.InterpolationMode = im;
			
			//clear it !
			if(this.rbBackgroundGradient.Checked) {
				Rectangle r = new Rectangle(0, 0, this.outputWidth, this.outputHeight);
				Brush b = new LinearGradientBrush(r, this.bgColor1, this.bgColor2, LinearGradientMode.Vertical);
				g.FillRectangle(b,r);
				b.Dispose();
			} else if(this.rbBackgroundPicture.Checked && this.bgBuffer != null) { //picture && bgPic != null
				
				g.Clear(this.bgColor);
				
				// Crop keeps the background's aspect ratio, centred. Example: a 4000x2000 image
				// (ratio 2) on 1024x768 output (1.333) takes a source 2666.7 wide and 2000 high,
				// starting at x = (4000-2666.7)/2 = 666.7.
				float ratio_Bg = (float)this.bgBuffer.Width  / this.bgBuffer.Height;
				float ratio_preview = (float)this.outputWidth/this.outputHeight;
				
				RectangleF r2 = new RectangleF(0, 0, this.outputWidth, this.outputHeight);
				RectangleF r1;
				
				if(ratio_Bg > ratio_preview) {
					r1 = new RectangleF((this.bgBuffer.Width - this.bgBuffer.Height*ratio_preview)/2, 0,
					                    this.bgBuffer.Height*ratio_preview, this.bgBuffer.Height);
				} else {
					r1 = new RectangleF(0, (bgBuffer.Height - bgBuffer.Width/ratio_preview)/2,
					                    bgBuffer.Width, bgBuffer.Width/ratio_preview);
				}
				
				g.DrawImage(this.bgBuffer, r2, r1, GraphicsUnit.Pixel);
				// Black at alpha 96 over the background image darkens it behind the pictures.
				Brush b = new SolidBrush(Color.FromArgb(96,Color.Black));
				g.FillRectangle(b,r2);
				b.Dispose();
				
			} else { // fill, or picture without background
				g.Clear(this.bgColor);
			}
			
			
			foreach (Picture p in this.pictures) {
				// Hidden pictures, such as the one chosen as background, are neither drawn nor
				// given fresh points or regions.
				if(p.hidden) continue;
				
				// With GDI+'s default prepend order, the calls below make a picture-space point
				// get sheared first, then scaled, rotated about the picture centre, and finally
				// translated to posX/posY.
				Matrix m = new Matrix();
				m.Shear(p.shearX + (p==this.selectedPic ? this.currentDeltaShX : 0),
				        p.shearY + (p==this.selectedPic ? this.currentDeltaShY : 0));
				
				g.TranslateTransform(
					p.posX + (p==this.selectedPic ? this.currentDeltaX : 0),
					p.posY + (p==this.selectedPic ? this.currentDeltaY : 0));
				
				g.RotateTransform(
					p.rotation + (p==this.selectedPic ? this.currentDeltaR : 0));
				
				g.ScaleTransform(
					p.scaleFactor * (p==this.selectedPic ? this.currentDeltaS : 1),
				    p.scaleFactor * (p==this.selectedPic ? this.currentDeltaS : 1));
				
				g.MultiplyTransform(m);
				
				// The rectangle is centred on the origin so rotation, scale and shear pivot on the
				// picture centre.
				Rectangle rect = new Rectangle(-p.prevWidth / 2, -p.prevHeight / 2,p.prevWidth, p.prevHeight);
				
				//DECO
				
				if(im != InterpolationMode.NearestNeighbor && p.hasShadow && p.prevWidth > 20)
				{
					// Decorations are skipped in nearest-neighbour drag renders; the shadow is
					// also skipped for previews 20 pixels wide or less. It is drawn before the
					// image so it lies underneath.
					Decoration.getDropShadow().drRenderDecoration(g,p,rect);
				}
				

				// The preview bitmap is drawn at its own pixel size; all scaling comes from the
				// transform.
				g.DrawImage(p.preview, -p.prevWidth / 2, -p.prevHeight / 2);

				
				if(im != InterpolationMode.NearestNeighbor && p.hasReflexion)
				{
					Decoration.getReflection().drRenderDecoration(g,p,rect);
				}
				
				
				
				if(im != InterpolationMode.NearestNeighbor && p.hasGloss)
				{
					Decoration.getGlossy().drRenderDecoration(g,p,rect);
				}
				
				
				if(im != InterpolationMode.NearestNeighbor && p.hasPaperClip)
				{
					Decoration.getPaperClip().drRenderDecoration(g,p,rect);
				}
				
				if(im != InterpolationMode.NearestNeighbor && p.hasScotch)
				{
					Decoration.getScotch().drRenderDecoration(g,p,rect);
				}
				
				
				//Anchor points
				p.points[0].X = -p.prevWidth / 2;		p.points[0].Y = -p.prevHeight / 2;
				p.points[1].X =  p.prevWidth / 2;	p.points[1].Y = -p.prevHeight / 2;
				p.points[2].X =  p.prevWidth / 2;	p.points[2].Y =  p.prevHeight / 2;
				p.points[3].X = -p.prevWidth / 2;	p.points[3].Y =  p.prevHeight / 2;
				p.points[4].X = 0;				p.points[4].Y = 0;
				p.points[5].X = 0;				p.points[5].Y = -p.prevHeight / 2;
				p.points[6].X = p.prevWidth / 2;	p.points[6].Y = 0;
				
				// This converts the handles to preview pixels with the current picture transform.
				// It has to happen before ResetTransform. The world transform is applied through its
				// Matrix, since Graphics.TransformPoints is not implemented in libgdiplus.
				using (Matrix t = g.Transform) t.TransformPoints(p.points);
				
				//Create region
				p.region = new Region(new Rectangle(-p.prevWidth / 2, -p.prevHeight / 2,p.prevWidth, p.prevHeight));
				// The region is the picture rectangle mapped into preview pixels; MouseDown
				// hit-tests against it.
				p.region.Transform(g.Transform);
				
				// Reset so the next picture's transform starts from identity.
				g.ResetTransform();
				m.Dispose();
				
				
			}
		}
		
		/// <summary>
		/// Rebuilds the buffer at the new output size and rescales the layout. Ratios come from the
		/// old buffer, so outputWidth/outputHeight must already hold the new values. Example:
		/// 1024x768 to 2048x768 gives ratios 2 and 1 with mean 1.5, so posX 500 becomes 1000, posY
		/// is unchanged and scale is multiplied by 1.5.
		/// </summary>
		private void resizePreviewBox()
		{
			int oldWidth = this.previewBuffer.Width;
			int oldHeight = this.previewBuffer.Height;
			
			float widthRatio = (float) outputWidth / oldWidth;
			float heightRatio = (float) outputHeight / oldHeight;
			float mean = (widthRatio + heightRatio) / 2;
			
			this.previewBox.Width = this.outputWidth;
			this.previewBox.Height = this.outputHeight;
			
			this.previewBuffer.Dispose();
			this.previewBuffer = new Bitmap(this.outputWidth, this.outputHeight, PixelFormat.Format32bppRgb);
			
			int i = 0;
			foreach(Picture p in this.pictures) {
				this.UpdateMessage(
					String.Format(
						resourceManager.GetString("mLoadingPicture.message"),
						++i, pictures.Count));
				p.posX = (int) (p.posX * widthRatio);
				p.posY = (int) (p.posY * heightRatio);
				p.scaleFactor *= mean;
				
				// Each preview is regenerated after its scaleFactor changes.
				p.computePreview();
			}
			this.UpdateMessage("");
			this.ComputePreviewBuffer(InterpolationMode.Low);
			
		}
		#endregion
		
		#region Edition functions
		/// <summary>
		/// Derives the scale and rotation deltas from the drag start and current points around a
		/// centre. Scale is the square root of the ratio of squared distances, and the angle
		/// difference is wrapped to [-pi, pi] and rounded to half degrees. Example: centre
		/// (100,100), start (150,100), current (100,200) gives squared lengths 2500 and 10000, so
		/// scale 2, and angles 0 and pi/2, so a1 = round(360*0.5)/2 = 90 degrees.
		/// </summary>
		private void ComputeResizeRotation(float centerX, float centerY, out float angle, out float scale)
		{
			//compute first vector length.
			double vlength1 = Sqr(dragStartPoint.X - centerX)
				+ Sqr(dragStartPoint.Y - centerY);
			
			//compute second vector length.
			double vlength2 = Sqr(dragCurrentPoint.X - centerX)
				+ Sqr(dragCurrentPoint.Y - centerY);
			
			//avoid divide by zero !
			if(vlength1 > EPSILON)
				scale = (float) Math.Sqrt(vlength2/vlength1);
			else
				scale = EPSILON;
			
			//compute rotation delta angle
			double a1, d1;
			
			d1 = ComputeAngle(centerX,centerY,dragCurrentPoint.X, dragCurrentPoint.Y)
				- ComputeAngle(centerX, centerY, dragStartPoint.X, dragStartPoint.Y);
			
			for(;d1 > Math.PI; d1 -= 2 * Math.PI) ;
			for(;d1 < -Math.PI; d1 += 2 * Math.PI) ;
			
			// round(360*d1/pi)/2 equals d1 in degrees rounded to the nearest 0.5.
			a1 = Math.Round(360 * (d1 / Math.PI)) / 2;
			
			angle = (float) a1;
		}
		/// <summary>
		/// Angle in radians of the vector from (x0,y0) to (x,y). Atan covers right-pointing
		/// vectors, +pi covers left-pointing ones, and near-vertical vectors return +/-pi/2 from
		/// the sign of cy. A zero-length vector returns 0. With screen y pointing down, positive
		/// angles turn clockwise, matching RotateTransform.
		/// </summary>
		private double ComputeAngle(float x0, float y0, float x, float y)
		{
			double sx = Math.Sqrt(Sqr(x - x0) + Sqr(y - y0));
			
			//avoid dividing by zero !
			if(sx <EPSILON)
				return 0;
			
			double cx = (x - x0)/sx;
			
			if(cx> EPSILON)
				return Math.Atan((y - y0)/(x - x0));
			
			if(cx < -EPSILON)
				return Math.Atan((y - y0)/(x - x0)) + Math.PI;
			
			double cy = (y - y0)/sx;
			
			if(cy> EPSILON)
				return Math.PI/2;
			
			if(cy< -EPSILON)
				return -Math.PI/2;
			
			return 0;
		}
		#endregion
		
		#region Selection management
		/// <summary>
		/// Makes newSelection current and mirrors its border and decorations into the controls
		/// under the updatingOptions guard. A null selection clears the border radios and disables
		/// every border and decoration control.
		/// </summary>
		private void SelectionChanged(Picture newSelection) {
			
			selectedPic = newSelection;
			
			this.updatingOptions = true;
			
			if(this.selectedPic != null) {
				rbBorderSimple.Enabled = true;
				rbBorderPolaroid.Enabled = true;
				rbBorderWhite.Enabled = true;
				rbBorderTorn.Enabled = true;
				
				cbDecoShadow.Enabled = true;
				cbDecoReflection.Enabled = true;
				cbDecoGlossy.Enabled = true;
				cbDecoPaperClip.Enabled = true;
				cbDecoScotch.Enabled = true;

				// Borders are matched by sName; a name matching none of the four leaves the radio
				// states untouched.
				if(selectedPic.border.sName
				   == Border.getSimpleBorder().sName)
					rbBorderSimple.Checked = true;
				else if (selectedPic.border.sName
				    == Border.getPolaroidBorder().sName)
					rbBorderPolaroid.Checked = true;
				else if (selectedPic.border.sName
				    == Border.getWhiteBorder().sName)
					rbBorderWhite.Checked = true;
				else if (selectedPic.border.sName
				    == Border.getTornBorder().sName)
					rbBorderTorn.Checked = true;
				
				cbDecoShadow.Checked = this.selectedPic.hasShadow;
				cbDecoReflection.Checked = this.selectedPic.hasReflexion;
				cbDecoGlossy.Checked = selectedPic.hasGloss;
				cbDecoPaperClip.Checked = this.selectedPic.hasPaperClip;
				cbDecoScotch.Checked = selectedPic.hasScotch;
			
			} else { // selectedPic == null
				rbBorderSimple.Checked = false;
				rbBorderPolaroid.Checked = false;
				rbBorderWhite.Checked = false;
				rbBorderTorn.Checked = false;
				
				cbDecoShadow.Checked = false;
				cbDecoReflection.Checked=false;
				
				rbBorderSimple.Enabled = false;
				rbBorderPolaroid.Enabled = false;
				rbBorderWhite.Enabled = false;
				rbBorderTorn.Enabled = false;
				
				cbDecoShadow.Enabled = false;
				cbDecoReflection.Enabled=false;
				
				cbDecoGlossy.Enabled = false;
				cbDecoPaperClip.Enabled=false;
				cbDecoScotch.Enabled = false;
			}
			
			this.updatingOptions = false;
			
		}
		#endregion
		#endregion
		
		#region Form handler
		/// <summary>
		/// Restores settings, then requires LoadingForm to return OK or the application exits; its
		/// answer sets the defaults for new pictures. Any command-line arguments are treated as
		/// image paths and added.
		/// </summary>
		void MainFormLoad(object sender, EventArgs e)
		{
			#region Read settings
			StringBuilder temp = new StringBuilder(255);
			// A missing key yields the default "0".
			GetPrivateProfileString("Collage","maximized","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
			
			// When saved as maximized, output size and window bounds are not read, so the default
			// output size stays.
			if(temp.ToString() == "1") {
				WindowState = FormWindowState.Maximized;
			} else {
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","outputWidth","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				// A failed parse leaves 0, which the next line turns into the default.
				int.TryParse(temp.ToString(),out this.outputWidth);
				if(outputWidth < 1) outputWidth = DEFAULT_OUTPUT_WIDTH;
				
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","outputHeight","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				int.TryParse(temp.ToString(),out this.outputHeight);
				if(this.outputHeight < 1) outputHeight = DEFAULT_OUTPUT_HEIGHT;
				this.resizePreviewBox();
				
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","winX","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				int winX;
				int.TryParse(temp.ToString(),out winX);
				
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","winY","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				int winY;
				int.TryParse(temp.ToString(),out winY);
				
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","winW","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				int winW;
				int.TryParse(temp.ToString(),out winW);
				// Widths or heights below 100 fall back to the form's current size.
				if(winW < 100) winW = this.Size.Width;
				
				temp = new StringBuilder(255);
				GetPrivateProfileString("Collage","winH","0",temp,255,Application.CommonAppDataPath + "\\collageplus.ini");
				int winH;
				int.TryParse(temp.ToString(),out winH);
				if(winH < 100) winH = this.Size.Height;
				
				this.SetBounds(winX,winY,winW,winH);
			}
			#endregion
			
			this.Update();
			
			LoadingForm lf = new LoadingForm();
			if(lf.ShowDialog() != DialogResult.OK) {
				Application.Exit();
				return;
			}
			lf.setDefaultValues (out this.deco, out this.shadow, out this.reflect);
			
			//drag and drop !
			
			if(Environment.GetCommandLineArgs().Length > 1) {
				
				// Argument 0 is the executable path, so file names start at index 1.
				String[] fileNames =
					new String[Environment.GetCommandLineArgs().Length-1];
				
				for(int i = 1; i < Environment.GetCommandLineArgs().Length; i++) {
					fileNames[i-1] = Environment.GetCommandLineArgs()[i];
				}
				// Ten or more files require a Yes in a confirmation box before loading.
				if(	fileNames.Length < 10 ||
				   MessageBox.Show(
						String.Format(resourceManager.GetString("mbManyInput.message"),
									  fileNames.Length),
						"Collage Plus",
						MessageBoxButtons.YesNo)==DialogResult.Yes) {
					this.addPictures(fileNames,this.deco,this.shadow,this.reflect);
				}
			}
		}
		
		/// <summary>
		/// Writes every setting back, including size and position even when maximized.
		/// </summary>
		void MainFormFormClosed(object sender, FormClosedEventArgs e)
		{
			WritePrivateProfileString("Collage","outputWidth",this.outputWidth.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","outputHeight",this.outputHeight.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","winX",Location.X.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","winY",Location.Y.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","winW",Size.Width.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","winH",Size.Height.ToString(),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
			WritePrivateProfileString("Collage","maximized",(WindowState == FormWindowState.Maximized ? "1" : "0"),Application.CommonAppDataPath + Path.DirectorySeparatorChar + "collageplus.ini");
		}
		
		
		#region Mouse handling
		/// <summary>
		/// Paints the rendered buffer, then the selected picture's handles from its stored points:
		/// circles at the corners for rotate-and-scale, squares at the edge midpoints for shear,
		/// and an outline. Last comes any status message in a rounded box.
		/// </summary>
		void PreviewBoxPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			
			g.DrawImage(this.previewBuffer,0,0,
			            this.outputWidth, this.outputHeight);
			
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			if(selectedPic != null) {
				g.FillEllipse(Brushes.AntiqueWhite, selectedPic.points[0].X-ANCHOR_SIZE/2, selectedPic.points[0].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.FillEllipse(Brushes.AntiqueWhite, selectedPic.points[1].X-ANCHOR_SIZE/2, selectedPic.points[1].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.FillEllipse(Brushes.AntiqueWhite, selectedPic.points[2].X-ANCHOR_SIZE/2, selectedPic.points[2].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.FillEllipse(Brushes.AntiqueWhite, selectedPic.points[3].X-ANCHOR_SIZE/2, selectedPic.points[3].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				
				g.FillRectangle(Brushes.AntiqueWhite, selectedPic.points[5].X-ANCHOR_SIZE/2, selectedPic.points[5].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.FillRectangle(Brushes.AntiqueWhite, selectedPic.points[6].X-ANCHOR_SIZE/2, selectedPic.points[6].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				
				Pen p = new Pen(Color.AntiqueWhite);
				p.Width = ANCHOR_BORDER_SIZE;
				
				g.DrawLine(p, selectedPic.points[0].X, selectedPic.points[0].Y,
				           selectedPic.points[1].X,selectedPic.points[1].Y);
				g.DrawLine(p, selectedPic.points[1].X, selectedPic.points[1].Y,
				           selectedPic.points[2].X,selectedPic.points[2].Y);
				g.DrawLine(p, selectedPic.points[2].X, selectedPic.points[2].Y,
				           selectedPic.points[3].X,selectedPic.points[3].Y);
				g.DrawLine(p, selectedPic.points[3].X, selectedPic.points[3].Y,
				           selectedPic.points[0].X,selectedPic.points[0].Y);
				
				
				p.Color = Color.Black;
				
				g.DrawEllipse(p,selectedPic.points[0].X-ANCHOR_SIZE/2, selectedPic.points[0].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.DrawEllipse(p,selectedPic.points[1].X-ANCHOR_SIZE/2, selectedPic.points[1].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.DrawEllipse(p,selectedPic.points[2].X-ANCHOR_SIZE/2, selectedPic.points[2].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.DrawEllipse(p,selectedPic.points[3].X-ANCHOR_SIZE/2, selectedPic.points[3].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				
				g.DrawRectangle(p, selectedPic.points[5].X-ANCHOR_SIZE/2, selectedPic.points[5].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
				g.DrawRectangle(p, selectedPic.points[6].X-ANCHOR_SIZE/2, selectedPic.points[6].Y-ANCHOR_SIZE/2, ANCHOR_SIZE, ANCHOR_SIZE);
			}
			
			g.ResetTransform();
			
			if(this.updating != "") {
				SizeF s = g.MeasureString(updating, this.previewBox.Font);
				// The box is the text size plus 16 by 8 pixels, centred in the preview, with the
				// text inset 8 and 4.
				PointF coord =
					new PointF((this.previewBox.Width - s.Width - 16)/2,
					           (this.previewBox.Height - s.Height - 8)/2);
				
				FillRoundRect(g, Brushes.RoyalBlue,
				              coord.X, coord.Y,
				              s.Width+16, s.Height+8, 4);
				g.DrawString(updating, this.previewBox.Font, Brushes.White, coord.X+8,coord.Y+4);
			}
			
		}
		/// <summary>
		/// Picks the edit mode. For a current selection, corner handles win first, then the
		/// edge-midpoint handles, then its own region. Otherwise pictures are scanned from the top
		/// of the stack and the first hit is selected for moving; a miss everywhere clears the
		/// selection.
		/// </summary>
		void PreviewBoxMouseDown(object sender, MouseEventArgs e)
		{
			if(selectedPic != null && editing == EDITION_NONE_STRING) {
				if(Math.Abs(selectedPic.points[0].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[0].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_RESIZE_ROTATE_STRING;
				else if(Math.Abs(selectedPic.points[1].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[1].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_RESIZE_ROTATE_STRING;
				else if(Math.Abs(selectedPic.points[2].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[2].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_RESIZE_ROTATE_STRING;
				else if(Math.Abs(selectedPic.points[3].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[3].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_RESIZE_ROTATE_STRING;
				else if(Math.Abs(selectedPic.points[5].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[5].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_SHEAR_STRING;
				else if(Math.Abs(selectedPic.points[6].X - e.X) < ANCHOR_SIZE/2 && Math.Abs(selectedPic.points[6].Y-e.Y) < ANCHOR_SIZE/2)
					editing = EDITION_SHEAR_STRING;
				else if(selectedPic.region.IsVisible(e.X, e.Y))
					editing = EDITION_MOVE_STRING;
				else
					editing = EDITION_NONE_STRING;
			}
			
			if(editing == EDITION_NONE_STRING) {
				for(int i = this.pictures.Count - 1 ; i >= 0; i--) {
					Picture p = this.pictures[i];
					if(p.hidden) continue;
					if(p.region.IsVisible(e.X, e.Y)) {
						SelectionChanged(p);
						editing = EDITION_MOVE_STRING;
						break;
					}
				}
				if(editing == EDITION_NONE_STRING) {
					SelectionChanged(null);
				}
			}
			
			// The drag origin is recorded only when some mode was entered.
			if(editing != EDITION_NONE_STRING) {
				this.dragStartPoint.X = e.X;
				this.dragStartPoint.Y = e.Y;
			}
		}
		/// <summary>
		/// Updates the pending deltas from the drag and re-renders at nearest-neighbour for speed;
		/// the picture itself is changed only on mouse up.
		/// </summary>
		void PreviewBoxMouseMove(object sender, MouseEventArgs e)
		{
			if(editing == EDITION_RESIZE_ROTATE_STRING) {
				// resize rotate
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				if(selectedPic != null) {
					
					// points[4] is the picture centre in preview pixels, so rotation and scaling
					// pivot there.
					ComputeResizeRotation(selectedPic.points[4].X, selectedPic.points[4].Y,
					                      out currentDeltaR, out currentDeltaS);
					
					ComputePreviewBuffer(InterpolationMode.NearestNeighbor);
				}
				
				previewBox.Refresh();
			} else if(editing == EDITION_MOVE_STRING) {
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				
				if(selectedPic != null) {
					currentDeltaX = dragCurrentPoint.X - dragStartPoint.X;
					currentDeltaY = dragCurrentPoint.Y - dragStartPoint.Y;
					
					ComputePreviewBuffer(InterpolationMode.NearestNeighbor);
				}
				
				previewBox.Refresh();
			} else if(editing == EDITION_SHEAR_STRING) {
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				
				if(selectedPic != null) {
					// Shear is drag distance over 150 pixels: a 75-pixel drag right gives 0.5
					// horizontal shear.
					currentDeltaShX = (dragCurrentPoint.X - dragStartPoint.X)/150f;
					currentDeltaShY = (dragCurrentPoint.Y - dragStartPoint.Y)/150f;
					
					ComputePreviewBuffer(InterpolationMode.NearestNeighbor);
				}
				
				previewBox.Refresh();
			}
			
			previewBox.Invalidate();
		}
		/// <summary>
		/// Commits the pending delta of the active mode into the selected picture, resets the delta
		/// to identity, leaves edit mode and renders at Low.
		/// </summary>
		void PreviewBoxMouseUp(object sender, MouseEventArgs e)
		{
			if(editing == EDITION_RESIZE_ROTATE_STRING) {
				
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				
				if(selectedPic != null) {
					ComputeResizeRotation(selectedPic.points[4].X, selectedPic.points[4].Y,
					                      out currentDeltaR, out currentDeltaS);
					
					selectedPic.rotation += currentDeltaR;
					selectedPic.scaleFactor *= currentDeltaS;
					
					currentDeltaR = 0;
					currentDeltaS = 1;
					
					
					editing = EDITION_NONE_STRING;
					this.UpdateMessage(resourceManager.GetString("mUpdating.message"));
					// The preview is regenerated after scaleFactor changes.
					selectedPic.computePreview();
					this.UpdateMessage("");
					ComputePreviewBuffer(InterpolationMode.Low);
					
				}
				
				previewBox.Invalidate();
				return;
			}
			
			if(editing == EDITION_MOVE_STRING) {
				
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				
				if(selectedPic != null) {
					// The preview-to-output factor is 1 when resizePreviewBox has sized the box to
					// the output.
					this.currentDeltaX = (this.dragCurrentPoint.X - this.dragStartPoint.X) * outputWidth / previewBox.Width;
					this.currentDeltaY = (this.dragCurrentPoint.Y - this.dragStartPoint.Y) * outputHeight / previewBox.Height;
					selectedPic.posX += this.currentDeltaX;
					selectedPic.posY += this.currentDeltaY;
					this.currentDeltaX = 0;
					this.currentDeltaY = 0;
					
					editing = EDITION_NONE_STRING;
					ComputePreviewBuffer(InterpolationMode.Low);
				}
				
				previewBox.Invalidate();
				return;
			}
			
			if(editing == EDITION_SHEAR_STRING) {
				
				dragCurrentPoint.X = e.X;
				dragCurrentPoint.Y = e.Y;
				
				if(selectedPic != null) {
					currentDeltaShX = (dragCurrentPoint.X - dragStartPoint.X)/150f;
					currentDeltaShY = (dragCurrentPoint.Y - dragStartPoint.Y)/150f;
					selectedPic.shearX += currentDeltaShX;
					selectedPic.shearY += currentDeltaShY;
					currentDeltaShX = 0;
					currentDeltaShY = 0;
					
					editing = EDITION_NONE_STRING;
					ComputePreviewBuffer(InterpolationMode.Low);
				}
				
				previewBox.Invalidate();
				return;
			}
			
		}
		
		/// <summary>
		/// Moves the selected picture one step in draw order. Delta/|Delta| is +1 or -1, and a
		/// positive delta moves it toward index 0, further back. Example: three pictures, selection
		/// at 2, wheel up gives newIndex 1. The clamp to [0, Count] is taken after removal.
		/// </summary>
		void MainFormMouseWheel(object sender, MouseEventArgs e)
		{
			if(mouseInPreviewBox
			   && selectedPic != null
			   && e.Delta != 0) {
				int i = this.pictures.IndexOf(this.selectedPic);
				this.pictures.Remove(this.selectedPic);
				//I know this is ugly but setters are not sufficient here
				int newIndex = Math.Max(Math.Min(i-e.Delta/Math.Abs(e.Delta),this.pictures.Count),0);
				this.pictures.Insert(newIndex,this.selectedPic);
				this.ComputePreviewBuffer(InterpolationMode.NearestNeighbor);
				this.previewBox.Invalidate();
			}
		}
		
		void PreviewBoxMouseEnter(object sender, EventArgs e)
		{
			this.mouseInPreviewBox = true;
		}
		void PreviewBoxMouseLeave(object sender, EventArgs e)
		{
			this.mouseInPreviewBox = false;
		}
		#endregion
		#region Helper functions
		static float Sqr(float x)
		{
			return x * x;
		}
		#endregion
		
		/// <summary>
		/// Runs every 250 ms while enabled. After a nearest-neighbour pass it renders bicubic if
		/// idle, or Low mid-drag. After a Low pass it renders bicubic only if idle, then stops. Any
		/// other mode stops the timer.
		/// </summary>
		void RenderTimerTick(object sender, EventArgs e)
		{
			switch (this.lastRenderQuality) {
				case InterpolationMode.NearestNeighbor:
					if(this.editing == EDITION_NONE_STRING) {
						ComputePreviewBuffer(InterpolationMode.HighQualityBicubic);
					} else {
						ComputePreviewBuffer(InterpolationMode.Low);
					}
					
					previewBox.Invalidate();
					break;
				case InterpolationMode.Low:
					if(this.editing == EDITION_NONE_STRING) {
						ComputePreviewBuffer(InterpolationMode.HighQualityBicubic);
						previewBox.Invalidate();
					}
					renderTimer.Enabled = false;
					break;
				default:
					renderTimer.Enabled = false;
					break;
			}
		}
		
		/// <summary>
		/// Shared handler for every border, decoration and background control. Radio buttons raise
		/// CheckedChanged when unchecked too, so border and background branches act only on the
		/// newly checked one. Afterwards the selected preview is rebuilt and the collage rendered.
		/// </summary>
		void ButtonCheckedChanged(object sender, EventArgs e)
		{
			if (this.updatingOptions) return;
			
			if(sender == this.rbBorderSimple && rbBorderSimple.Checked && this.selectedPic != null)
			{
				this.selectedPic.border = Border.getSimpleBorder();
			} else if(sender == this.rbBorderPolaroid && rbBorderPolaroid.Checked && this.selectedPic != null)
			{
				this.selectedPic.border = Border.getPolaroidBorder();
			} else if(sender == this.rbBorderWhite && rbBorderWhite.Checked && this.selectedPic != null)
			{
				this.selectedPic.border = Border.getWhiteBorder();
			} else if(sender == this.rbBorderTorn && rbBorderTorn.Checked && this.selectedPic != null)
			{
				this.selectedPic.border = Border.getTornBorder();
			} else if(sender == this.cbDecoShadow && this.selectedPic != null)
			{
				this.selectedPic.hasShadow = this.cbDecoShadow.Checked;
			} else if(sender == this.cbDecoReflection && this.selectedPic != null)
			{
				this.selectedPic.hasReflexion = this.cbDecoReflection.Checked;
			} else if(sender == this.cbDecoGlossy && this.selectedPic != null)
			{
				this.selectedPic.hasGloss = this.cbDecoGlossy.Checked;
			} else if(sender == this.cbDecoPaperClip && this.selectedPic != null)
			{
				this.selectedPic.hasPaperClip = this.cbDecoPaperClip.Checked;
			} else if(sender == this.cbDecoScotch && this.selectedPic != null)
			{
				this.selectedPic.hasScotch = this.cbDecoScotch.Checked;
			} else if(sender == this.rbBackgroundFill && rbBackgroundFill.Checked) {
				// Leaving picture mode restores the hidden picture to the collage and frees the
				// background bitmap.
				this.clickCount = 0;
				if(this.bgImage != null) this.bgImage.hidden = false;
				this.bgImage = null;
				if(this.bgBuffer != null) this.bgBuffer.Dispose();
				this.bgBuffer = null;
				
			} else if(sender == this.rbBackgroundGradient && rbBackgroundGradient.Checked) {
				this.clickCount = 0;
				if(this.bgImage != null) this.bgImage.hidden = false;
				this.bgImage = null;
				if(this.bgBuffer != null) this.bgBuffer.Dispose();
				this.bgBuffer = null;
				
			} else if(sender == this.rbBackgroundPicture && rbBackgroundPicture.Checked) {
				// Preset to 2 so the handler's increment passes its threshold and the picker menu
				// opens at once.
				this.clickCount = 2;
				this.BackgroundButtonMouseDown(sender,new System.Windows.Forms.MouseEventArgs(MouseButtons.Left,1,0,0,0));
			}
			
			if(this.selectedPic != null) {
				
				this.UpdateMessage(resourceManager.GetString("mUpdating.message"));
				this.selectedPic.computePreview();
				this.UpdateMessage("");
			}
			
			ComputePreviewBuffer(InterpolationMode.Low);
			previewBox.Invalidate();
		}
		
		/// <summary>
		/// Counts presses on background buttons; a picker opens when it passes 1, which resets it
		/// to 0.
		/// </summary>
		int clickCount = 0;
		void BackgroundButtonMouseDown(object sender, MouseEventArgs e)
		{
			this.clickCount++;
			if(this.clickCount > 1) {
				this.clickCount = 0;
				if(sender == this.rbBackgroundFill) {
					
					if(this.colorDialog1.ShowDialog() == DialogResult.OK) {
						this.bgColor = this.colorDialog1.Color;
						ComputePreviewBuffer(InterpolationMode.Low);
						previewBox.Invalidate();
					}
					
				} else if(sender == this.rbBackgroundGradient) {
					if(this.colorDialog1.ShowDialog() == DialogResult.OK) {
						// Upper half of the gradient button sets the top colour, lower half the
						// bottom one.
						if(e.Y < this.rbBackgroundGradient.Height / 2) {
							this.bgColor1 = this.colorDialog1.Color;
						} else {
							this.bgColor2 = this.colorDialog1.Color;
						}
					}
					ComputePreviewBuffer(InterpolationMode.Low);
					previewBox.Invalidate();
				} else if(sender == this.rbBackgroundPicture) {
					// The menu is rebuilt with each picture as Tag so TsiClick knows which one was
					// chosen.
					this.contextMenuStrip1.Items.Clear();
					
					foreach(Picture p in this.pictures) {
						ToolStripItem tsi = this.contextMenuStrip1.Items.Add(p.shortFileName);
						tsi.Tag = p;
						tsi.Image = p.thumbnail;
						tsi.Click += new EventHandler(TsiClick);
					}
					this.contextMenuStrip1.Show(this.rbBackgroundPicture, e.Location);
					ComputePreviewBuffer(InterpolationMode.Low);
					previewBox.Invalidate();
				}
			}
			
			
		}
		
		/// <summary>
		/// Makes the clicked picture the background: the previous one is unhidden, this one hidden
		/// and deselected if selected, and its file loaded at full size into bgBuffer.
		/// </summary>
		void TsiClick(object sender, EventArgs e)
		{
			if(this.bgImage != null) this.bgImage.hidden = false;
			this.bgImage = (Picture)((ToolStripItem)sender).Tag;
			this.bgImage.hidden = true;
			if(this.bgImage == this.selectedPic)
				SelectionChanged(null);
			
			this.UpdateMessage(resourceManager.GetString("mUpdating.message"));
			
			if(this.bgBuffer != null) this.bgBuffer.Dispose();
			this.bgBuffer = new Bitmap(bgImage.fileName);
			bgImage.rotateImage(bgBuffer,bgImage.fileName);
			
			ComputePreviewBuffer(InterpolationMode.Low);
			this.UpdateMessage("");
		}
		
		/// <summary>
		/// Proposes "collage", then "collage1", "collage2"... in the first picture's folder until
		/// no such .jpg exists. Saves the buffer as last rendered, in the format picked by the
		/// 1-based FilterIndex: 2 is PNG, 3 BMP, anything else JPEG.
		/// </summary>
		void SaveButtonClick(object sender, EventArgs e)
		{
			if( pictures.Count > 0 && pictures[0] != null )
			{
				saveFileDialog.FileName = Path.GetDirectoryName(pictures[0].fileName) + Path.DirectorySeparatorChar + "collage";
				int i = 1;
				while(System.IO.File.Exists(saveFileDialog.FileName + ".jpg"))
				{
					saveFileDialog.FileName = Path.GetDirectoryName(pictures[0].fileName) + Path.DirectorySeparatorChar
												+ "collage" + i.ToString();
					i++;
				}
			}
			
			if(this.saveFileDialog.ShowDialog() == DialogResult.OK) {
				ImageFormat f =  ImageFormat.Jpeg;
				switch(this.saveFileDialog.FilterIndex) {
					case 2:	f =  ImageFormat.Png;	break;
					case 3:	f =  ImageFormat.Bmp;	break;
				}
				
				this.UpdateMessage(resourceManager.GetString("mSaving.message"));
				
				this.previewBuffer.Save(this.saveFileDialog.FileName,
				                        f);
				
				this.UpdateMessage("");
				
				this.modified = false;
			}
		}
		
		/// <summary>
		/// On OK the new output size is applied and the layout rescaled through resizePreviewBox.
		/// </summary>
		void BOptionClick(object sender, EventArgs e)
		{
			OptionsForm of = new OptionsForm();
			if(of.ShowDialog()==DialogResult.OK) {
				this.outputWidth = of.getWidth();
				this.outputHeight = of.getHeight();
				this.resizePreviewBox();
			}
		}
		
		/// <summary>
		/// With unsaved changes the user may save first; the form closes either way, even if the
		/// save dialog is cancelled.
		/// </summary>
		void BExitClick(object sender, EventArgs e)
		{
			if(this.modified)
			{
				if(MessageBox.Show(
					resourceManager.GetString("mExitConfirmation.message"),
					"Collage plus !", MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
					SaveButtonClick(sender,e);
				}
				Close();
			}
			else
			{
				Close();
			}
		}
		#endregion
	}
}
