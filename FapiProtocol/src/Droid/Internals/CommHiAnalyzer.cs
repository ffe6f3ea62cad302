using System;
using System.Linq;
using System.Runtime.InteropServices;
using Android.Graphics;
using FapiProtocol.Core.Internals.Accessory;
using Stream = System.IO.Stream;

namespace FapiProtocol.Droid.Internals
{
    /// <summary>
    /// Reads a byte message hidden in the pixels of a bitmap. The red channel of pixel (0,0) holds
    /// the message length and the red channel of pixel (1,0) holds the scheme id. For the custom
    /// scheme, pixel (2,0) holds the per-channel values.
    /// </summary>
    internal class CommHiAnalyzer : CoderCommon, IFapiAccessoryDecoder
    {
        private byte[] _message;

        private int _messageLength;

        private byte[] _scheme;

        /// <summary>
        /// The position is reset to 0 so a stream that was read before can be decoded again.
        /// Because _message is cached, only the first call decodes pixels. Later calls validate the
        /// new image but return the first message.
        /// </summary>
        public byte[] RetrieveMessage(Stream stream)
        {
            stream.Position = 0;
            using var image = BitmapFactory.DecodeStream(stream);

            Init(image);

            return RetrieveMessage(image, _messageLength);
        }

        protected static IntPtr Lock(Bitmap bitmap)
        {
            return bitmap.LockPixels();
        }

        protected static void Unlock(Bitmap bitmap)
        {
            bitmap.UnlockPixels();
        }

        private void ExtractMetaInformation(Bitmap bmp)
        {
            // The length comes from one 8-bit red channel, so a message is at most 255 bytes.
            _messageLength = Color.GetRedComponent(bmp.GetPixel(0, 0));
            var schemeByte = (byte)Color.GetRedComponent(bmp.GetPixel(1, 0));

            // Unknown scheme ids are rejected before any pixel data is read.
            if (!Enum.IsDefined(typeof(EncodingScheme), schemeByte))
                throw new CodingException(ErrorCode.UnknownCodingScheme,
                    $"Coding scheme {schemeByte} is unknown");

            var scheme = (EncodingScheme)schemeByte;

            if (scheme == EncodingScheme.Custom)
            {
                _scheme = RetrieveSchemeFromInputFile(bmp);
                ValidateScheme(_scheme);
            }
            else
            {
                // The predefined table is reversed so it can be indexed in the blue, green, red,
                // alpha order used by RetrieveByteFromChannel.
                _scheme = EncodingSchemeTable[scheme].Reverse().ToArray();
            }
        }

        /// <summary>
        /// Metadata must be read first, because the size check in ValidateImageFormat uses
        /// _messageLength.
        /// </summary>
        private void Init(Bitmap bmp)
        {
            ExtractMetaInformation(bmp);
            ValidateImageFormat(bmp);
        }

        private byte RetrieveByteFromChannel(byte alpha, byte red, byte green, byte blue)
        {
            var colorChannel = new byte[]{blue, green, red, alpha};
            var encodedMessage = default(byte);

            // ARGB uses 32 bits for colors but Android Bitmap memory layout uses RGBA
            // So the complete 4 byte package of alpha, red, green, blue
            // is expected in the order  blue, green, red, alpha
            for (var x = 0; x < 4; x++)
            {
                // Each channel's extracted bits are shifted in after the earlier ones, so blue
                // ends up highest. With a value of 2 for every channel, blue lands in bits 7-6 and
                // alpha in bits 1-0. The cast to byte drops anything above bit 7.
                encodedMessage =
                    (byte)(ExtractBits(colorChannel[x], _scheme[x]) | (encodedMessage << _scheme[x]));
            }

            return encodedMessage;
        }

        private byte[] RetrieveMessage(Bitmap bmp, int length)
        {
            if (_message != null)
                return _message;

            // The array is sized from _messageLength, and the loop below runs to the length
            // argument.
            _message = new byte[_messageLength];
            var bmpPointer = Lock(bmp);
            var nrOfPixels = bmp.Width * bmp.Height;
            var pixelArr = new byte[nrOfPixels * 4];
            // Copies 4 bytes per pixel. This matches only the Rgba8888 layout that
            // ValidateImageFormat checks in Init.
            Marshal.Copy(bmpPointer, pixelArr, 0, nrOfPixels * 4);

            // Message length is first pixel; encoding scheme is second pixel
            for (var x = 0; x < length; x++)
            {
                // Each message byte comes from one 4-byte pixel, read after the first
                // HeaderLengthInBytes bytes of the buffer.
                var blue = pixelArr[x * 4 + HeaderLengthInBytes];
                var green = pixelArr[x * 4 + 1 + HeaderLengthInBytes];
                var red = pixelArr[x * 4 + 2 + HeaderLengthInBytes];
                var alpha = pixelArr[x * 4 + 3 + HeaderLengthInBytes];
                _message[x] = RetrieveByteFromChannel(alpha, red, green, blue);
            }

            Unlock(bmp);

            return _message;
        }

        private static byte[] RetrieveSchemeFromInputFile(Bitmap bmp)
        {
            // Encoding scheme is third pixel
            var schemePixel = bmp.GetPixel(2, 0);

            var alpha = (byte)Color.GetAlphaComponent(schemePixel);
            var red = (byte)Color.GetRedComponent(schemePixel);
            var green = (byte)Color.GetGreenComponent(schemePixel);
            var blue = (byte)Color.GetBlueComponent(schemePixel);

            return new[] { alpha, red, green, blue };
        }

        private void ValidateImageFormat(Bitmap bmp)
        {
            var format = bmp.GetBitmapInfo().Format;

            if (format != Format.Rgba8888)
                throw new CodingException(ErrorCode.InvalidEncodedFileFormat,
                    $"The format {format} of the input image is invalid. Supported format is 32bit argb.");

            // Rejects images whose pixel bytes cannot hold the header plus the message.
            if (bmp.Height * bmp.Width * 4 < _messageLength + HeaderLengthInBytes)
                throw new CodingException(ErrorCode.InvalidMessageLength,
                    $"Input image of size {bmp.Width} x {bmp.Height} is too small to hold the message of length {_messageLength} to be decoded");
        }
    }
}
