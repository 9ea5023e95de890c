/*
 * Drives the signature tablet control against the native library in the test folder, feeding pen
 * samples through stu_feed_pen between StartCapture and StopCapture. One test follows the captured
 * points into memory, into the saved XML and into a rendered image. The others check tablet
 * listing and the error raised by stopping while disconnected.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using STUTablet;
using STUTablet.DataObject;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>The tablet control over the stand-in tablet library (stubs/STUTabletCore, built next to the tests).</summary>
    public class STUTabletTests
    {
        /// <summary>The stand-in's test hook: one pen sample for the capture callback.</summary>
        [DllImport("libSTUTabletCore.so")]
        private static extern int stu_feed_pen(int x, int y, int press, int time);

        [Fact]
        public void Capture_GivesScaledPoints_SavedAsXmlAndImage()
        {
            STUTabletControl tablet = new STUTabletControl();
            // Disconnecting and clearing first give every run the same empty starting state.
            tablet.DisconnectDevice();
            tablet.Clear();
            tablet.StartCapture();
            stu_feed_pen(1000, 1000, 500, 1);
            stu_feed_pen(5000, 3000, 600, 2);
            stu_feed_pen(9000, 1000, 700, 3);
            tablet.StopCapture();
            string xml = Path.GetTempFileName(), png = Path.GetTempFileName();
            tablet.SaveSignature(xml);
            tablet.GetImage().Save(png, ImageFormat.Png);

            // Each raw coordinate comes out at 8% of itself: 1000 gives 80, 3000 gives 240, 5000
            // gives 400 and 9000 gives 720, while RawX keeps the input value.
            Assert.Equal(new[] { "80,80,1000", "400,240,5000", "720,80,9000" }, tablet.PenPoints.Cast<PenPoint>().Select(p => p.X + "," + p.Y + "," + p.RawX));
            XmlDocument saved = new XmlDocument();
            saved.Load(xml);
            Assert.Equal(new[] { "80", "400", "720" }, saved.SelectNodes("//PenPoint/X").Cast<XmlNode>().Select(x => x.InnerText));
            using (Bitmap image = new Bitmap(png))
            {
                Assert.Equal(new Size(800, 480), image.Size);
                // (240,160) and (560,160) are the midpoints of the two strokes, (80,80)-(400,240)
                // and (400,240)-(720,80), so both lie on the drawn line; (400,400) lies below the
                // line and stays white.
                Assert.True(image.GetPixel(240, 160).R < 128 && image.GetPixel(560, 160).R < 128);
                Assert.Equal(255, image.GetPixel(400, 400).R);
            }
            File.Delete(xml);
            File.Delete(png);
        }

        [Fact]
        public void ListTablets_GivesThePluggedInTablet()
        {
            WacomTablets tablet = (WacomTablets)Assert.Single(new STUTabletControl().listTablets(0));

            Assert.Equal(new[] { 0x056a, 0x00a2, 0x1234 }, new[] { tablet.VendorId, tablet.ProductId, tablet.Uid });
        }

        [Fact]
        public void StopCapture_WhileDisconnected_IsTheControlsError()
        {
            STUTabletControl tablet = new STUTabletControl();
            tablet.DisconnectDevice();

            Assert.Equal("Device is not connected", Assert.Throws<InvalidOperationException>(() => tablet.StopCapture()).Message);
        }
    }
}
