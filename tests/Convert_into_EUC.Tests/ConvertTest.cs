namespace Convert_into_EUC.Tests
{
    using System.Windows.Forms;
    using Xunit;

    public class ConvertTest
    {
        [Fact]
        public void 変換_ShowsEucCodeOfEachCharacter()
        {
            using (var form = new Convert_into_EUC_Form())
            {
                form.Show();
                form.Controls.Find("全角文字_textBox", true)[0].Text = "あ漢";
                ((Button)form.Controls.Find("変換_button", true)[0]).PerformClick();
                Assert.Equal("A4A2B4C1", form.Controls.Find("EUCコード_textBox", true)[0].Text);
            }
        }
    }
}
