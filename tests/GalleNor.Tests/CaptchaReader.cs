using StbImageSharp;

namespace GalleNor.Tests;

/// <summary>
/// Reads the four digits of a captcha image (validateimage.aspx, admin/CheckCode.aspx) as a user does:
/// each digit's cell (11×14 pixels, drawn 14 pixels apart), its dark pixels only (the light-gray noise
/// drops out), matched to the nearest reference mask by the number of pixels that differ.
/// </summary>
public static class CaptchaReader
{
    // Digits 0-9 in the site's sans face, then 0-9 in its serif face: 154 cell bits row by row, in hex.
    private static readonly string[] Masks =
    {
        "0003e0fe1ce71ce39c738e71ce39e71fc1f0000", "0007c0f81700600c0180300600c0381fe3fc000",
        "0007e1fe31c01c0300e0380e0380e03fe7fc000", "0007e0fe01c0180707c0fc03c0390f3fc3f0000",
        "0000f03e07c1b8370ce31c638ff9ff01c038000", "0007f0fe1803007e0fe01e01c0398f3fc3f0000",
        "0001f07e1c0700ee1fe3ce71ce38e71fc0f0000", "000ff9ff01e0380701c0380e01c0300e0180000",
        "0003e0fe38e71c6387e1fc71ce39c71fe1f0000", "0003c0fe39c71ce39cf1fe1fc0380e1f83e0000",
        "0000007c1cc71ce39c738e71ce39c738e3983e0", "000000381f02e01c0380700e01c0380700e07f8",
        "000000f831c43c0780e01c0701c0601827fcff8", "000000fc31c43c0700e0780380380720e6387e0",
        "0000001c0380f03e04e198230861ff03c0701f8", "000000fe1fc2005c08e01c01c0380721e6387e0",
        "0000003e0c6300e01dc3ce71ce39c718e3981e0", "000001ff3fe60c81006008030040180200c0100",
        "0000007c1cc71ce38e60f8318e39c738e71c3e0", "0000007c19c71ce39c738e33c3f80700c6387c0",
    };

    public static string Read(byte[] jpeg)
    {
        var image = ImageResult.FromMemory(jpeg, ColorComponents.RedGreenBlue);
        string code = "";
        for (int j = 0; j < 4; j++)
        {
            bool Dark(int i)
            {
                int o = ((4 + i / 11) * image.Width + 2 + 14 * j + i % 11) * 3;
                return 299 * image.Data[o] + 587 * image.Data[o + 1] + 114 * image.Data[o + 2] < 160000;
            }
            int Distance(string mask) => Enumerable.Range(0, 154).Count(i => (Convert.ToInt32(mask.Substring(i / 4, 1), 16) >> (3 - i % 4) & 1) == 1 != Dark(i));
            code += Array.IndexOf(Masks, Masks.MinBy(Distance)) % 10;
        }
        return code;
    }
}
