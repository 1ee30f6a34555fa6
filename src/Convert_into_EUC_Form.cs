/*
 * A Windows Forms tool that checks each character typed into the input box, shows the EUC-JP bytes
 * of the whole string as uppercase hex, and can write that hex to a text file. The convert button
 * runs the check first and converts only if it passes. The conversion reads two bytes per
 * character, so it depends on that check. The save button takes the hex from the output box and
 * asks for a path through the save dialog. It renames any existing file to a .old backup and then
 * writes the hex as one line.
 */
namespace Convert_into_EUC
{
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 全角文字のコードをUnicodeからEUCに変換するフォーム
    /// </summary>
    public class Convert_into_EUC_Form : Form
    {
        /// <summary>
        /// ファイル保存ダイアログ
        /// </summary>
        private SaveFileDialog FontFile_saveFileDialog;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// EUCコードグループボックス
        /// </summary>
        private GroupBox EUCコード_groupBox;

        /// <summary>
        /// EUCコードテキストボックス
        /// </summary>
        private TextBox EUCコード_textBox;

        /// <summary>
        /// EUCコードラベル
        /// </summary>
        private Label EUCコード_label;

        /// <summary>
        /// ファイルに保存ボタン
        /// </summary>
        private Button ファイルに保存_button;

        /// <summary>
        /// 説明グループボックス
        /// </summary>
        private GroupBox 説明_groupBox;

        /// <summary>
        /// 説明ラベル
        /// </summary>
        private Label 説明_label;

        /// <summary>
        /// 変換ボタン
        /// </summary>
        private Button 変換_button;

        /// <summary>
        /// 文字入力グループボックス
        /// </summary>
        private GroupBox 文字入力_groupBox;

        /// <summary>
        /// 全角文字テキストボックス
        /// </summary>
        private TextBox 全角文字_textBox;

        /// <summary>
        /// 全角文字ラベル
        /// </summary>
        private Label 全角文字_label;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public Convert_into_EUC_Form()
        {
            // Must run before Load fires, because the Load handler writes into the label created
            // here.
            this.InitializeComponent();
        }

        /// <summary>
        /// フォーム ロード時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント情報</param>
        private void Convert_into_EUC_Form_Load(object sender, System.EventArgs e)
        {
            // Replaces the "label1" placeholder text set in InitializeComponent. Each \r starts a
            // new line in the label.
            this.説明_label.Text = "全角文字に入力した文字コードをUnicodeからEUCに変換します。\r" +
                                  "\rEUCは JIS X 0208 のコードに 0x8080 を加算した値のコードです。" +
                                  "\r\r変換したコード文字列は、フォルダを指定して保存できます。";
        }

        /// <summary>
        /// Convert ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント情報</param>
        private void 変換_button_Click(object sender, System.EventArgs e)
        {
            // The check returns 0 or -1 and has already shown its own message on -1, so the
            // handler only needs to branch.
            int iRtn = this.Check全角文字列();
            if (iRtn != 0)
            {
                // 不正な文字入力時は何もしない
            }
            else
            {
                //--------------------------/
                // 再表示（変換後のコード）
                //-------------------------/
                this.EUCコード_textBox.Text = this.UnicodeをEUCに変換(this.全角文字_textBox.Text);
            }
        }

        /// <summary>
        /// 全角文字列の入力をチェック
        /// </summary>
        /// <returns>0:正常 -1:異常</returns>
        private int Check全角文字列()
        {
            //----------------------/
            // 文字列の入力をチェック
            //----------------------/
            if (this.全角文字_textBox.Text == string.Empty)
            {
                // Empty input is rejected here. Without this, the loop would accept an empty
                // string and the conversion would put an empty string in the output box.
                MessageBox.Show("文字が入力されていません。");
                return -1;
            }

            //------------------/
            // 入力文字列の点検
            //------------------/
            int iEucCode = 0;
            // Each UTF-16 code unit is encoded and checked on its own. The first bad one stops the
            // scan and returns -1.
            int i = 0;
            while (i < this.全角文字_textBox.Text.Length)
            {
                try
                {
                    // Any exception from looking up or using the encoding below is caught at the
                    // catch block and reported as invalid input.
                    string strTemp = this.全角文字_textBox.Text.Substring(i, 1);

                    // The encoding is looked up again for each char.
                    Encoding encEuc = Encoding.GetEncoding("EUC-JP");
                    byte[] bytes = encEuc.GetBytes(strTemp);

                    // This equals bytes.Length. A one-byte result is an ASCII or other single-byte
                    // character and is rejected.
                    int iLength = encEuc.GetByteCount(strTemp);
                    if (iLength == 1)
                    {
                        MessageBox.Show("全角文字を入力してください。");
                        return -1;
                    }

                    if (iLength == 2)
                    {
                        // Packs the two bytes big-endian. For example, bytes 0xA4 and 0xA2 give
                        // 0xA4A2.
                        iEucCode = bytes[0];
                        iEucCode <<= 8;
                        iEucCode |= bytes[1];
                    }
                    else
                    {
                        // Three-byte EUC-JP sequences, which begin with 0x8F, end up here and are
                        // rejected.
                        MessageBox.Show("全角文字を入力してください。");
                        return -1;
                    }

                    // By the 0x8080 rule in the label, the smallest JIS X 0208 code 0x2121 becomes
                    // 0xA1A1. Two-byte codes with a 0x8E lead byte, such as half-width katakana,
                    // fall below this value and are rejected.
                    if (iEucCode < 0xa1a1)
                    {
                        MessageBox.Show("全角文字を入力してください。");
                        return -1;
                    }
                }
                catch
                {
                    MessageBox.Show("文字入力が不正です。");
                    return -1;
                }

                // Moves on only after the current character has passed every test.
                i++;
            }

            // Returned only when every character encoded to exactly two bytes with a packed value
            // of at least 0xA1A1.
            return 0;
        }

        /// <summary>
        /// Unicode文字列をEUC文字列に変換
        /// </summary>
        /// <param name="strSource">Unicode文字列</param>
        /// <returns>EUC文字列</returns>
        private string UnicodeをEUCに変換(string strSource)
        {
            // Precondition: every character must encode to at least two bytes. bytes[1] is read
            // without a length check, so a one-byte character throws IndexOutOfRangeException. For
            // example, bytes A4 A2 and then A4 A4 produce "A4A2A4A4".
            Encoding encEuc = Encoding.GetEncoding("EUC-JP");
            byte[] bytes;
            string strRtn = string.Empty;
            int i;
            for (i = 0; i < strSource.Length; i++)
            {
                bytes = encEuc.GetBytes(strSource.Substring(i, 1));
                // X2 gives two uppercase hex digits per byte, so each character adds exactly four
                // characters to the result.
                strRtn = strRtn + bytes[0].ToString("X2") + bytes[1].ToString("X2");
            }

            return strRtn;
        }

        /// <summary>
        /// EUCコードをファイルに保存
        /// </summary>
        /// <param name="strSource">全角文字列</param>
        /// <param name="strCode">EUC 16コード</param>
        /// <returns>0:正常 0以外:異常</returns>
        private int EUCをファイルに保存(string strSource, string strCode)
        {
            // FontFile_saveFileDialogの初期設定
            this.FontFile_saveFileDialog.FileName = string.Empty;
            // A single filter, so FilterIndex 1 selects it.
            this.FontFile_saveFileDialog.Filter = "(*.txt)|*.txt";
            this.FontFile_saveFileDialog.FilterIndex = 1;
            this.FontFile_saveFileDialog.Title = "Fontヘッダファイル";

            /* 初期ファイル名 */
            string strFilePath = strSource + ".txt";
            try
            {
                // The default file name is the input text plus ".txt". Setting it is wrapped in a
                // try, and an exception here aborts the save with return value 1.
                this.FontFile_saveFileDialog.FileName = strFilePath;
            }
            catch
            {
                MessageBox.Show("名称が有効でありません。", "ヘッダファイル作成");
                return 1;
            }

            /* 対象ファイル名の入力取得 */
            try
            {
                // Cancelling the dialog returns 1 without a message. The caller treats that the
                // same as an error.
                if (this.FontFile_saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return 1;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 1;
            }

            // 開放
            this.FontFile_saveFileDialog.Dispose();

            // ファイル作成
            strFilePath = this.FontFile_saveFileDialog.FileName;

            // An existing target is first opened for reading. If it cannot be opened, for example
            // because it is locked, the save stops before anything is renamed.
            if (File.Exists(strFilePath))
            {
                //--------------/
                // 既存の使用中
                //--------------/
                /* 排他ファイルチェック */
                try
                {
                    FileStream fsTemp = File.OpenRead(strFilePath);
                    fsTemp.Close();
                    fsTemp.Dispose();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return 1;
                }

                /* 既存のファイルバックアップ */
                string strFileOld = strFilePath.Substring(0, strFilePath.Length - 3) + "old";
                try
                {
                    /* 古いバックアップファイルの存在チェック */
                    if (File.Exists(strFileOld))
                    {
                        // File.Move throws if the destination already exists, so any earlier
                        // backup is deleted first.
                        File.Delete(strFileOld);
                    }

                    File.Move(strFilePath, strFileOld);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    return 1;
                }
            }

            /* ファイルオープン */
            StreamWriter swFile = new StreamWriter(new FileStream(strFilePath, FileMode.Create));

            // ファイルへコードを出力
            swFile.WriteLine(strCode);

            // ファイル閉じる
            swFile.Close();

            // Reached only after FileMode.Create has created or truncated the file and the hex
            // line has been written and the writer closed.
            return 0;
        }

        /// <summary>
        /// ファイルに保存ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント情報</param>
        private void ファイルに保存_button_Click(object sender, System.EventArgs e)
        {
            // Saving needs text in the output box, which comes from the convert button or from
            // typing.
            if (this.EUCコード_textBox.Text == string.Empty)
            {
                MessageBox.Show("EUCコードが空です。", "ファイルに保存");
            }
            else
            {
                // The current input text is passed for the default file name, and the displayed
                // hex is passed as the content.
                int iRtn = this.EUCをファイルに保存(this.全角文字_textBox.Text, this.EUCコード_textBox.Text);
                if (iRtn != 0)
                {
                    // Every non-zero path has already shown a message or was a cancelled dialog,
                    // so this returns silently.
                    return;
                }

                MessageBox.Show("EUCコードをファイルに保存しました。");
            }
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, which is the only time the
            // components container is released.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Always runs, so the base form still releases its own resources when disposing is
            // false.
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.FontFile_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.EUCコード_groupBox = new System.Windows.Forms.GroupBox();
            this.EUCコード_textBox = new System.Windows.Forms.TextBox();
            this.EUCコード_label = new System.Windows.Forms.Label();
            this.ファイルに保存_button = new System.Windows.Forms.Button();
            this.説明_groupBox = new System.Windows.Forms.GroupBox();
            this.説明_label = new System.Windows.Forms.Label();
            this.変換_button = new System.Windows.Forms.Button();
            this.文字入力_groupBox = new System.Windows.Forms.GroupBox();
            this.全角文字_textBox = new System.Windows.Forms.TextBox();
            this.全角文字_label = new System.Windows.Forms.Label();
            this.EUCコード_groupBox.SuspendLayout();
            this.説明_groupBox.SuspendLayout();
            this.文字入力_groupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // EUCコード_groupBox
            //
            this.EUCコード_groupBox.Controls.Add(this.EUCコード_textBox);
            this.EUCコード_groupBox.Controls.Add(this.EUCコード_label);
            this.EUCコード_groupBox.Location = new System.Drawing.Point(6, 275);
            this.EUCコード_groupBox.Name = "EUCコード_groupBox";
            this.EUCコード_groupBox.Size = new System.Drawing.Size(995, 74);
            this.EUCコード_groupBox.TabIndex = 19;
            this.EUCコード_groupBox.TabStop = false;
            this.EUCコード_groupBox.Text = "EUCコード";
            //
            // EUCコード_textBox
            //
            this.EUCコード_textBox.Location = new System.Drawing.Point(79, 32);
            this.EUCコード_textBox.Name = "EUCコード_textBox";
            this.EUCコード_textBox.Size = new System.Drawing.Size(905, 31);
            this.EUCコード_textBox.TabIndex = 1;
            //
            // EUCコード_label
            //
            this.EUCコード_label.AutoSize = true;
            this.EUCコード_label.Location = new System.Drawing.Point(11, 34);
            this.EUCコード_label.Name = "EUCコード_label";
            this.EUCコード_label.Size = new System.Drawing.Size(58, 24);
            this.EUCコード_label.TabIndex = 0;
            this.EUCコード_label.Text = "EUC";
            //
            // ファイルに保存_button
            //
            this.ファイルに保存_button.Location = new System.Drawing.Point(525, 363);
            this.ファイルに保存_button.Name = "ファイルに保存_button";
            this.ファイルに保存_button.Size = new System.Drawing.Size(181, 32);
            this.ファイルに保存_button.TabIndex = 18;
            this.ファイルに保存_button.Text = "ファイルに保存";
            this.ファイルに保存_button.UseVisualStyleBackColor = true;
            this.ファイルに保存_button.Click += new System.EventHandler(this.ファイルに保存_button_Click);
            //
            // 説明_groupBox
            //
            this.説明_groupBox.Controls.Add(this.説明_label);
            this.説明_groupBox.Location = new System.Drawing.Point(8, 8);
            this.説明_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.説明_groupBox.Name = "説明_groupBox";
            this.説明_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.説明_groupBox.Size = new System.Drawing.Size(871, 165);
            this.説明_groupBox.TabIndex = 17;
            this.説明_groupBox.TabStop = false;
            this.説明_groupBox.Text = "説明";
            //
            // 説明_label
            //
            this.説明_label.AutoSize = true;
            this.説明_label.Location = new System.Drawing.Point(20, 37);
            this.説明_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.説明_label.Name = "説明_label";
            this.説明_label.Size = new System.Drawing.Size(73, 24);
            this.説明_label.TabIndex = 0;
            this.説明_label.Text = "label1";
            //
            // 変換_button
            //
            this.変換_button.Location = new System.Drawing.Point(756, 363);
            this.変換_button.Margin = new System.Windows.Forms.Padding(4);
            this.変換_button.Name = "変換_button";
            this.変換_button.Size = new System.Drawing.Size(105, 32);
            this.変換_button.TabIndex = 16;
            this.変換_button.Text = "変換";
            this.変換_button.UseVisualStyleBackColor = true;
            this.変換_button.Click += new System.EventHandler(this.変換_button_Click);
            //
            // 文字入力_groupBox
            //
            this.文字入力_groupBox.Controls.Add(this.全角文字_textBox);
            this.文字入力_groupBox.Controls.Add(this.全角文字_label);
            this.文字入力_groupBox.Location = new System.Drawing.Point(8, 184);
            this.文字入力_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.文字入力_groupBox.Name = "文字入力_groupBox";
            this.文字入力_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.文字入力_groupBox.Size = new System.Drawing.Size(508, 75);
            this.文字入力_groupBox.TabIndex = 15;
            this.文字入力_groupBox.TabStop = false;
            this.文字入力_groupBox.Text = "文字入力";
            //
            // 全角文字_textBox
            //
            this.全角文字_textBox.Location = new System.Drawing.Point(120, 32);
            this.全角文字_textBox.Margin = new System.Windows.Forms.Padding(4);
            this.全角文字_textBox.Name = "全角文字_textBox";
            this.全角文字_textBox.Size = new System.Drawing.Size(377, 31);
            this.全角文字_textBox.TabIndex = 1;
            //
            // 全角文字_label
            //
            this.全角文字_label.AutoSize = true;
            this.全角文字_label.Location = new System.Drawing.Point(13, 36);
            this.全角文字_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.全角文字_label.Name = "全角文字_label";
            this.全角文字_label.Size = new System.Drawing.Size(110, 24);
            this.全角文字_label.TabIndex = 0;
            this.全角文字_label.Text = "全角文字";
            //
            // Convert_into_EUC_Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(14F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 406);
            this.Controls.Add(this.EUCコード_groupBox);
            this.Controls.Add(this.ファイルに保存_button);
            this.Controls.Add(this.説明_groupBox);
            this.Controls.Add(this.変換_button);
            this.Controls.Add(this.文字入力_groupBox);
            this.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Convert_into_EUC_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "UnicodeをEUCに変換";
            this.Load += new System.EventHandler(this.Convert_into_EUC_Form_Load);
            this.EUCコード_groupBox.ResumeLayout(false);
            this.EUCコード_groupBox.PerformLayout();
            this.説明_groupBox.ResumeLayout(false);
            this.説明_groupBox.PerformLayout();
            this.文字入力_groupBox.ResumeLayout(false);
            this.文字入力_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion 
    }
}
