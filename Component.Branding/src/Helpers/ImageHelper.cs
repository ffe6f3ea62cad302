/*
 * Classifies file names as images by their extension and extracts that extension, for building
 * brand-specific image names.
 */
namespace Component.Branding.Helpers
{
    public static class ImageHelper
    {
        public static bool IsImage(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            // The match ignores case, so "Logo.PNG" counts, while a name without an extension
            // gives an empty string and never matches.
            return Array.FindIndex(validImageExtensions, valid => string.Equals(valid, ext, StringComparison.OrdinalIgnoreCase)) != -1;
        }

        public static string GetImageExtension(string filename)
        {
            return Path.GetExtension(filename);
        }

        private static readonly string[] validImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".svg" };
    }
}
