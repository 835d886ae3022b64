/*
 * A user control that renders one picture record for printing and helps the print code split it
 * into pages. The constructor hides the camera model and capture mode icons according to user
 * settings. LoadImage must run after DataContext is set; it takes a movie's image from the
 * caller's delegate, and for other records reads the file from disk and rotates it by an
 * orientation code. GetNormalizedPrintHeight pulls a page's bottom edge up to a line start inside
 * the comment or remark text, so no text line is split across pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DORDARIO.DzIMAGE.DzImageViewer.I18n;
using DORDARIO.DzIMAGE.DzImageViewer.Models;
using System.IO;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
	/// <summary>
	/// PrintData.xaml の相互作用ロジック
	/// </summary>
	public partial class PrintData : UserControl
	{
		public PrintData()
		{
			this.InitializeComponent();

            var settings = UserSettings.Default;

            if (settings.ShowCameraModelIcon == false)
                this.IconCameraModel.Visibility = Visibility.Collapsed;
            if (settings.ShowCaptureModeIcon == false)
                this.IconCaptureMode.Visibility = Visibility.Collapsed;
        }

        public void LoadImage(Func<object,object> ownerfunc)
        {
            var info = this.DataContext as VPicturesInformation;
            // Without a picture record the image stays empty.
            if (info == null)
                return;

            WriteableBitmap writableBitmap = null;

            if (info.IsMovie == true)
            {
                // For movies the image comes from the caller's delegate; a result that is not an
                // ImageSource leaves the image empty.
                this.PrintDataImage.Source = ownerfunc(null) as ImageSource;
                this.PrintDataImage.UpdateLayout();
            }
            else
            {

                using (FileStream fs = new FileStream(info.ImagePath, FileMode.Open, FileAccess.Read))
                {
                    // OnLoad copies the pixels into memory so the stream can close when the using
                    // block ends; Freeze makes the bitmap immutable.
                    BitmapDecoder decoder = BitmapDecoder.Create(fs, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    writableBitmap = new WriteableBitmap(decoder.Frames[0]);
                    writableBitmap.Freeze();
                }
                #region orientation
                RotateTransform transform = null;
                // Codes 3, 6 and 8 rotate by 180, 90 and 270 degrees; any other code shows the
                // bitmap unrotated and returns early.
                switch (info.Orientation)
                {
                    case 3:
                        transform = new RotateTransform(180);
                        break;
                    case 6:
                        transform = new RotateTransform(90);
                        break;
                    case 8:
                        transform = new RotateTransform(270);
                        break;
                    default:
                        this.PrintDataImage.Source = writableBitmap;
                        this.PrintDataImage.UpdateLayout();
                        return;
                }
                #endregion
                var transformedBitmap = new TransformedBitmap();
                transformedBitmap.BeginInit();
                transformedBitmap.Source = writableBitmap;
                transformedBitmap.Transform = transform;
                transformedBitmap.EndInit();

                this.PrintDataImage.Source = transformedBitmap;
                this.PrintDataImage.UpdateLayout();
            }
        }

		public double GetActualHeight()
		{
			return this.PrintDataGrid.ActualHeight;
		}

        struct tbinfo
        {
            public double Top;
            public double Height;
            public int LineCount;
        }
        
        tbinfo GetTextBlockInfo(TextBlock tb)
        {
            tbinfo info;

            // Top is measured in PrintDataGrid coordinates, the same space as the print code's
            // printed height.
            info.Top = tb.TranslatePoint(new Point(0, 0), this.PrintDataGrid).Y;
            info.Height = tb.ActualHeight;

            int linesMoved;
            // Moving forward by int.MaxValue lines stops at the last line, so linesMoved plus one
            // is the line count, e.g. 2 moves for 3 lines.
            tb.ContentStart.GetLineStartPosition(int.MaxValue, out linesMoved);
            info.LineCount = linesMoved + 1;

            return info;
        }

        public double GetNormalizedPrintHeight(double top, double height)
        {
            double bottom = top + height;

            foreach (TextBlock tb in new TextBlock[] { TextBlockComment, TextBlockRemark })
            {
                tbinfo tbi = GetTextBlockInfo(tb);

                // Only a block that straddles the page bottom is adjusted; blocks wholly above or
                // wholly below it are skipped.
                if (tbi.Top >= bottom || tbi.Top + tbi.Height <= bottom)
                {
                    continue;
                }

                for (int i = tbi.LineCount - 1; i >= 0; i--)
                {
                    double y = tbi.Top + tbi.Height * i / tbi.LineCount;
                    if (y <= bottom)
                        return y - top; // handle only first that matched 
                }
            }
            // With no text block crossing the bottom, the full height is used.
            return height;
        }

    }
}
