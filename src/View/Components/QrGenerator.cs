/*
 * Builds a QR code image that encodes a registration URL: the server address, a fixed API path and
 * the device-specific number from HwUtils. QRCoder renders the code as a GDI+ bitmap, which is
 * saved as BMP into memory and loaded back as a WPF BitmapImage. Error correction level L is the
 * lowest, so the code has fewer modules.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using QRCoder;
using Lorvalor.Platform.Setup.Model.Api;

namespace Lorvalor.Platform.Setup.View.Components
{
    static class QrGenerator
    {
        private const string REGISTER_API = "api/register/url/net/";
        private const QRCodeGenerator.ECCLevel ECC_LEVEL = QRCodeGenerator.ECCLevel.L;

        internal static BitmapImage GenerateQrImage(string server)
        {
            var composedUrl = server + REGISTER_API + HwUtils.GetDeviceSpecificNumber();

            using (var qrGenerator = new QRCodeGenerator())
            {
                using (var qrCodeData = qrGenerator.CreateQrCode(composedUrl, ECC_LEVEL))
                {
                    using (var qrCode = new QRCode(qrCodeData))
                    {
                        // 20 pixels per module, black on white, with the quiet-zone border drawn.
                        using (var bitmap = qrCode.GetGraphic(20, Color.Black, Color.White, true))
                        {
                            return BitmapToImageSource(bitmap);
                        }
                    }
                }
            }

        }
		
        private static BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Bmp);
                // Rewinds the stream so the decoder reads from the start.
                memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad reads the whole stream during EndInit, so the image stays usable after
                // the using block disposes the MemoryStream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;            
            }
        }
    }
}
