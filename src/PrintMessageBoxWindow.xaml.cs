/*
 * A modal dialog that asks how to go on with printing; a clicked button's Name is parsed into
 * PrintMessageBoxWindowResult, so each button name must match an enum member or Enum.Parse throws.
 */
using DORDARIO.DzIMAGE.DzImageViewer.I18n;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
    /// <summary>
    /// 印刷メッセージダイアログ
    /// </summary>
    public partial class PrintMessageBoxWindow : Window
    {
        public PrintMessageBoxWindow()
        {
            InitializeComponent();
        }

        public PrintMessageBoxWindowResult Result
        {
            get { return _result; }
        }
        /// <summary>
        /// Defaults to CANCEL, so closing the window without a button counts as cancel.
        /// </summary>
        PrintMessageBoxWindowResult _result = PrintMessageBoxWindowResult.CANCEL;


        private void button_Click(object sender, RoutedEventArgs e)
        {
            _result = (PrintMessageBoxWindowResult)Enum.Parse(typeof(PrintMessageBoxWindowResult), (sender as Button).Name);
            this.Close();
        }
    }

    public enum PrintMessageBoxWindowResult
    {
        PRINT,
        PREVIEW,
        SETTING,
        CANCEL
    };
}
