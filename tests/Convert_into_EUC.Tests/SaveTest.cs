/*
 * Checks ファイルに保存 through FormDriver, whose save-dialog answer puts the suggested file name into a
 * temporary folder. The code is written as one line, an existing .txt is first kept as .old, and
 * nothing is saved without a code or on Cancel.
 */
namespace Convert_into_EUC.Tests
{
    using System.IO;
    using Xunit;

    public class SaveTest
    {
        [Fact]
        public void ファイルに保存_WritesCodeAndKeepsEarlierFileAsOld()
        {
            using (var user = new FormDriver())
            {
                string txt = Path.Combine(user.Folder, "あ漢.txt");
                string old = Path.Combine(user.Folder, "あ漢.old");
                user.Box("全角文字_textBox").Text = "あ漢";
                user.Press("変換_button");
                user.Press("ファイルに保存_button");
                // The dialog's title comes first, then the confirmation.
                Assert.Equal(new[] { "Fontヘッダファイル", "EUCコードをファイルに保存しました。" }, user.Seen);
                Assert.Equal(new[] { "A4A2B4C1" }, File.ReadAllLines(txt));

                // The next save must move this .txt content to .old, overwriting the older .old.
                File.WriteAllText(txt, "earlier");
                File.WriteAllText(old, "oldest");
                user.Press("ファイルに保存_button");
                Assert.Equal("earlier", File.ReadAllText(old));
                Assert.Equal(new[] { "A4A2B4C1" }, File.ReadAllLines(txt));
            }
        }

        [Fact]
        public void ファイルに保存_WithEmptyCode_OpensNoDialog()
        {
            using (var user = new FormDriver())
            {
                user.Box("全角文字_textBox").Text = "あ漢";
                // Without 変換 the code box is empty, so only a message shows and no dialog title is
                // recorded.
                user.Press("ファイルに保存_button");
                Assert.Equal(new[] { "EUCコードが空です。" }, user.Seen);
            }
        }

        [Fact]
        public void ファイルに保存_Cancel_WritesNothing()
        {
            using (var user = new FormDriver())
            {
                user.DialogButton = "Cancel";
                user.Box("全角文字_textBox").Text = "あ漢";
                user.Press("変換_button");
                user.Press("ファイルに保存_button");
                Assert.Equal(new[] { "Fontヘッダファイル" }, user.Seen);
                // Neither a .txt nor a .old file is written.
                Assert.Empty(Directory.GetFiles(user.Folder));
            }
        }
    }
}
