// Stand-in for the Figgle package (ASCII-art banners), which is not served: the Standard font
// renders the text as it is, between two rules.
namespace Figgle
{
    public static class FiggleFonts
    {
        public static FiggleFont Standard { get; } = new FiggleFont();
    }

    public class FiggleFont
    {
        public string Render(string message)
        {
            string linea = new string('=', message.Length + 4);
            return linea + "\n  " + message + "\n" + linea;
        }
    }
}
