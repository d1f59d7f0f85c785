/*
 * Wraps a caller-supplied file stream in a log writer and keeps public counters and a list beside
 * it for callers to update. The constructor zeroes each counter and creates the empty list.
 */
using System.Collections;
using System.IO;

namespace Collage
{
	/// <summary>
	/// Summary description for FileLogger.
	/// </summary>
	public class FileLogger
	{
		public StreamWriter LogStream;

		public int NRectDrawAdd;
		public int NRectSelectAdd;
		public int NTextBoxAdd;
		public int NInkStroke;

		public int NRectDrawRemove;
		public int NRectSelectRemove;
		public int NTextBoxRemove;
		public int NEraser;

		public int NSlides;
		public int NMidClicks;
		public int NWhiteBoardOpen;
		public int NZoomUp;
		public int NZoomDown;
		public int NThumbChanged;
		public int NScrollBarMove;
		public int NKeysPressed;

		public ArrayList OrderThumbnailClick;

		public FileLogger(FileStream fileStream)
		{
			NRectDrawAdd = 0;
			NRectSelectAdd = 0;
			NTextBoxAdd =0;
			NInkStroke = 0;

			NRectDrawRemove = 0;
			NRectSelectRemove = 0;
			NTextBoxRemove = 0;
			NEraser = 0;

			NSlides = 0;
			NMidClicks =0;
			NWhiteBoardOpen = 0;
			
			NThumbChanged =0;
			NZoomUp = 0;
			NZoomDown = 0;
			NScrollBarMove = 0;
			NKeysPressed = 0;
            
			OrderThumbnailClick = new ArrayList();
			
			LogStream = new StreamWriter(fileStream);
			// With AutoFlush on, each write reaches the file stream at once, so log text is not
			// lost if the writer is never flushed.
			LogStream.AutoFlush =true;
		}
	}
}
