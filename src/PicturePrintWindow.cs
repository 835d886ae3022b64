/*
 * Prints the details of one picture record. DoPrint asks whether to print, preview or change
 * settings, then runs ExecutePrint through a wait window. ExecutePrint derives margins from the
 * printer's imageable area and loads the record. It then cuts a tall PrintData control into pages
 * by shifting fresh copies upward inside clipped canvases. The PrintDialog sits in a static field,
 * so printer and ticket choices persist between calls in the same process, and failures are logged
 * and shown in a message box.
 */
using DORDARIO.DzIMAGE.DzImageViewer.Models;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading;
using System.Printing;
using System.Linq.Expressions;

using DORDARIO.DzIMAGE.DzImageViewer.I18n;
using System.Windows.Xps;
using DORDARIO.DzIMAGE.DzImageViewer.DebugLogClass;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
	public class PicturePrintWindow
	{
		#region private methods

		public static void DoPrint(int pic_id, Func<object, object> ownerfunc)
		{
			var w = new PicturePrintWindow() {
				pic_id = pic_id,
                ownerfunc = ownerfunc
			};

			// Only the first call builds the dialog from the local default queue; later calls
			// reuse whatever the user chose before.
			if (_pd == null)
			{
				// プリンタを取得する
				_pd = new PrintDialog();
				_pd.PrintQueue = new LocalPrintServer().DefaultPrintQueue;
				_pd.PrintTicket = _pd.PrintQueue.DefaultPrintTicket;
                // initialize print params
                try
                {
                    // A4 portrait is requested, but a printer that rejects it keeps its default
                    // ticket because the exception is swallowed.
                    _pd.PrintTicket.PageMediaSize = new PageMediaSize(PageMediaSizeName.ISOA4);
                    _pd.PrintTicket.PageOrientation = PageOrientation.Portrait;
                }
                catch
                {
                    // ignore
                }
			}

            bool preview = false;
            {
                PrintMessageBoxWindow dlg = new PrintMessageBoxWindow();
                dlg.textBlock_Printer.Text = _pd.PrintQueue.Name;
                dlg.ShowDialog();

                switch (dlg.Result)
                {
                    case PrintMessageBoxWindowResult.PRINT:
                        break;

                    case PrintMessageBoxWindowResult.PREVIEW:
                        preview = true;
                        break;

                    case PrintMessageBoxWindowResult.SETTING:
                        // Cancelling the printer settings dialog aborts the whole print.
                        if (_pd.ShowDialog() != true)
                        {
                            return;
                        }
                        break;

                    // CANCEL, which is also the result when the dialog is closed without a button,
                    // ends printing silently.
                    default:
                        return;
                }
            }

			// The context captured here lets Send run the print synchronously on it, so the WPF
			// visuals are built on the thread that owns them and result is set before func
			// returns.
			var ctx = SynchronizationContext.Current;
			WaitWindow.WaitParams wparam = new WaitWindow.WaitParams() {
				func = (o) =>
				{
					bool result = false;
					ctx.Send((state) =>
					{
						try
						{
							w.ExecutePrint(_pd, preview);
							result = true;
						}
						catch(Exception e)
						{
                            DebugLog.WriteLines("[印刷]", e.Message);
						}
					}, null);
					return result;
				}
			};
			// False means ExecutePrint threw; the message was already logged, so only a generic
			// error box is shown.
			if ((bool)WaitWindow.DoWait(wparam) == false)
			{
				MessageBox.Show(
					TextResources.s002_c99_no0002, TextResources.s002_c99_no0001,
					MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		void ExecutePrint(PrintDialog pd , bool preview)
		{
			// 印刷可能領域を取得する
			PrintQueue pq = pd.PrintQueue;
			PrintTicket ticket = pd.PrintTicket;

			// 96 device-independent units per inch divided by 2.54 gives about 37.8 units per
			// centimetre, used as a one-centimetre minimum margin on every side.
			double dpcm = 96.0 / 2.54;

			// 印刷物の設定
			XpsDocumentWriter xdw = PrintQueue.CreateXpsDocumentWriter(pq);

			// OriginWidth/Height     : 印刷可能領域の開始位置
			// ExtentWidth/Height     : 印刷可能領域の大きさ
			// PageImageableArea.Width: 印刷可能領域の幅
			// PageMediaSizeWidth/Height    : 印刷物のサイズ
			PageImageableArea piMain = pq.GetPrintCapabilities(ticket).PageImageableArea;
			// PageMediaSize (印刷物) には余裕を見て A4 を指定したので PaperSize では不正確

            page_size = new Size(pd.PrintableAreaWidth, pd.PrintableAreaHeight);

			// バグっているプリンタ(OKIのC831dnやXerox/Fuji の DocuCentre シリーズ)に対して渋々対策。
			// 2014/11/26 適用
			double originWidth = Math.Max(piMain.OriginWidth, dpcm);
			// Right margin is the page width minus the end of the imageable extent, raised to 1
			// cm: width 793.7, origin 18.9, extent 756 gives 18.8, which becomes 37.8.
			double rightWidth = Math.Max(page_size.Width - (piMain.OriginWidth + piMain.ExtentWidth), dpcm);
			double originHeight = Math.Max(piMain.OriginHeight, dpcm);
			double bottomHeight= Math.Max(page_size.Height - (piMain.OriginHeight + piMain.ExtentHeight), dpcm);

			// Only horizontal margins go on the control; the top offset is applied per page
			// through the canvas margin, and the bottom only shrinks the usable height.
			uc_margin = new Thickness(originWidth, 0, rightWidth, 0);
			// 自転車操業
			uc_width = page_size.Width - (uc_margin.Left + uc_margin.Right);

			// Usable height per page, used to size each slice.
			double pageContentHeight = page_size.Height - (originHeight + bottomHeight);

			LinqDBAccess ac = new LinqDBAccess();
			// Single throws when no undeleted record, or more than one, matches the id; DoPrint
			// catches that and shows the error box.
			ac.cbfunc = (ctx) =>
			{
				return ctx.GetTable<VPicturesInformation>()
					.Where(t => t.Id == pic_id && t.DeletFlag == false).Single();
			};
			this.info = ac.DoAccess() as VPicturesInformation;
			FixedDocument doc = new FixedDocument();
			double printedHeight = 0;
			// -1 marks that the total height is not known yet; it is taken from the first measured
			// control.
			double remainPageHeight = -1;
			do
			{
				// A new control is built for each page because a visual can have only one parent
				// canvas.
				var data = this.MakePrintData();
				if(remainPageHeight < 0)
					remainPageHeight = data.GetActualHeight();
				// The slice height may be shortened so the page ends on a text line boundary
				// instead of cutting a line in half.
				double normalizedHeight = data.GetNormalizedPrintHeight(printedHeight, pageContentHeight);
				Canvas c = new Canvas();
				c.Width = page_size.Width;
				c.Height = normalizedHeight;
				c.Margin = new Thickness(0, originHeight, 0, 0);
				c.ClipToBounds = true;
				// Shifting the control up by the height already printed exposes the next slice;
				// ClipToBounds hides everything outside the canvas.
				Canvas.SetTop(data, -printedHeight);
				c.Children.Add(data);

				FixedPage fp = new FixedPage();
				fp.Width = page_size.Width;
				fp.Height = page_size.Height;
				fp.Children.Add(c);

				PageContent content = new PageContent();
				content.Child = fp;

				doc.Pages.Add(content);

				// Loops until the measured height is used up, e.g. 2000 total with slices of 950
				// and 1000 leaves 50, so a third page is added.
				remainPageHeight -= normalizedHeight;
				printedHeight += normalizedHeight;
			}
			while (remainPageHeight > 0);

			if (preview)
			{
                // Closing the preview without printing returns normally, so DoPrint treats it as
                // success and shows no error.
                if (new PrintPreviewWindow(doc).ShowDialog() != true)
				{
					return;
				}
			}

			xdw.Write(doc, ticket);
		}

        /// <summary>
        /// Measure, Arrange and UpdateLayout are needed so ActualHeight and text positions are
        /// valid before the pages are sliced.
        /// </summary>
        PrintData MakePrintData()
        {
            PrintData uc = new PrintData();
            uc.Width = uc_width;
            uc.Margin = uc_margin;

            uc.DataContext = info;
            uc.LoadImage(this.ownerfunc);


            uc.Measure(page_size);
            uc.Arrange(new Rect(page_size));
            uc.UpdateLayout();

            return uc;
        }
        
		/// <summary>
		/// The viewer's Print command is rebound to close with DialogResult true instead of
		/// printing, so the caller writes the document with its own ticket.
		/// </summary>
		private class PrintPreviewWindow : Window
		{
			public DocumentViewer viewer { get; } = new DocumentViewer();

			public PrintPreviewWindow()
			{
				this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				this.Width = 800;
				this.Title = TextResources.s002_c03_no0001;
				this.Content = viewer;

                viewer.CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, (o, e) =>
                {
                    this.DialogResult = true;
                    this.Close();
                }));
            }

			public PrintPreviewWindow(IDocumentPaginatorSource doc) : this()
			{
				viewer.Document = doc;
				// Shows one page across so each page is displayed at full width.
				viewer.FitToMaxPagesAcross(1);
            }
		}
		
		#endregion

		#region private fields

		int pic_id;
		Func<object, object> ownerfunc;
		/// <summary>
		/// Static, so it is shared across every print and created once.
		/// </summary>
		static PrintDialog _pd;
		Size page_size;
		Thickness uc_margin;
		double uc_width;

		#endregion

		#region picture information

		VPicturesInformation info;

		#endregion
	}
}
