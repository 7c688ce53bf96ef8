// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIFont measures and wraps text. There are no glyph tables here: a full-width character
// (CJK and the like) is one unit wide, any other character half a unit, and a line is one unit
// high, so sizes come out in units of the label's font size as the callers expect.
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
        Colored,
    }

    /// <summary>
    /// Pixel height of one line at scale one.
    /// </summary>
    public int size = 20;

    public Material material;

    /// <summary>
    /// Wraps the text into lines no wider than maxWidth units; a maxLineCount above zero cuts the
    /// text after that many lines.
    /// </summary>
    public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
    {
        return Wrap(text, maxWidth, maxLineCount, encoding);
    }

    /// <summary>
    /// Width of the widest line and the number of lines, in units of the font size.
    /// </summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        return Measure(text, encoding);
    }

    public static float GlyphWidth(char c)
    {
        if (c == '\t') return 1f;
        if (c < 0x20) return 0f;
        return c >= 0x2E80 ? 1f : 0.5f;
    }

    /// <summary>
    /// Length of a colour code ([rrggbb] or [-]) starting at index, or 0 when there is none.
    /// </summary>
    public static int ParseSymbol(string text, int index)
    {
        if (index >= text.Length || text[index] != '[') return 0;
        if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']') return 3;
        if (index + 7 < text.Length && text[index + 7] == ']')
        {
            for (int i = index + 1; i < index + 7; ++i)
            {
                if (System.Uri.IsHexDigit(text[i]) == false) return 0;
            }
            return 8;
        }
        return 0;
    }

    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return string.Empty;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int n = ParseSymbol(text, i);
            if (n > 0)
            {
                i += n;
                continue;
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    public static Vector2 Measure(string text, bool encoding)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float maxX = 0f;
        float x = 0f;
        int lines = 1;
        for (int i = 0; i < text.Length; )
        {
            if (encoding)
            {
                int n = ParseSymbol(text, i);
                if (n > 0)
                {
                    i += n;
                    continue;
                }
            }
            char c = text[i];
            if (c == '\n')
            {
                ++lines;
                x = 0f;
            }
            else
            {
                x += GlyphWidth(c);
                if (x > maxX) maxX = x;
            }
            ++i;
        }
        return new Vector2(maxX, lines);
    }

    public static string Wrap(string text, float maxWidth, int maxLineCount, bool encoding)
    {
        if (string.IsNullOrEmpty(text)) return string.Empty;

        StringBuilder result = new StringBuilder(text.Length + 8);
        StringBuilder line = new StringBuilder();
        float lineWidth = 0f;
        int lastSpace = -1;
        int lines = 1;

        for (int i = 0; i < text.Length; )
        {
            if (encoding)
            {
                int n = ParseSymbol(text, i);
                if (n > 0)
                {
                    line.Append(text, i, n);
                    i += n;
                    continue;
                }
            }

            char c = text[i];
            ++i;
            if (c == '\r') continue;
            if (c == '\n')
            {
                if (maxLineCount > 0 && lines >= maxLineCount) break;
                result.Append(line.ToString()).Append('\n');
                line.Length = 0;
                lineWidth = 0f;
                lastSpace = -1;
                ++lines;
                continue;
            }

            float w = GlyphWidth(c);
            if (maxWidth > 0f && lineWidth + w > maxWidth && line.Length > 0)
            {
                if (maxLineCount > 0 && lines >= maxLineCount) break;

                // A Latin word is moved whole to the next line; other text breaks at the character.
                string carry = string.Empty;
                if (c != ' ' && c < 0x2E80 && lastSpace >= 0)
                {
                    carry = line.ToString(lastSpace + 1, line.Length - lastSpace - 1);
                    line.Length = lastSpace;
                }
                result.Append(line.ToString()).Append('\n');
                line.Length = 0;
                lastSpace = -1;
                ++lines;
                line.Append(carry);
                lineWidth = Measure(carry, encoding).x;
                if (c == ' ') continue;
            }

            if (c == ' ') lastSpace = line.Length;
            line.Append(c);
            lineWidth += w;
        }
        result.Append(line.ToString());
        return result.ToString();
    }
}
