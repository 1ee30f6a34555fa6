/*
 * Uses FormDriver to type into the form and press 変換. It checks that each full-width character
 * becomes the four hex digits of its EUC-JP bytes, and that any other input shows exactly one
 * message box and leaves the code box unchanged.
 */
namespace Convert_into_EUC.Tests
{
    using Xunit;

    public class ConvertTest
    {
        [Fact]
        public void 変換_ShowsEucCodeOfEachCharacter()
        {
            using (var user = new FormDriver())
            {
                user.Box("全角文字_textBox").Text = "あ漢";
                user.Press("変換_button");
                Assert.Equal("A4A2B4C1", user.Box("EUCコード_textBox").Text);
            }
        }

        [Theory]
        [InlineData("", "文字が入力されていません。")]
        [InlineData("あa", "全角文字を入力してください。")] // a: one byte in EUC-JP
        [InlineData("ｱ", "全角文字を入力してください。")] // 8E B1: two bytes, below 0xA1A1
        public void 変換_RejectsInputThatIsNotFullWidth(string input, string message)
        {
            using (var user = new FormDriver())
            {
                user.Box("全角文字_textBox").Text = input;
                // Prefilled so that a rejected press can be seen to keep the earlier result.
                user.Box("EUCコード_textBox").Text = "B4C1";
                user.Press("変換_button");
                Assert.Equal(new[] { message }, user.Seen);
                Assert.Equal("B4C1", user.Box("EUCコード_textBox").Text);
            }
        }
    }
}
