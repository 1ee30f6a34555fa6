namespace Convert_into_EUC
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// アプリケーションのメイン エントリ ポイント
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// フォームを作成して実行
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new Convert_into_EUC_Form());
        }
    }
}
