// Connects to the signature tablet, captures a stroke and saves the signature as XML and as a PNG:
//   STUTabletExample.exe signature.xml signature.png
// With the stand-in tablet library (stubs/STUTabletCore) the stroke's pen samples are fed through
// its test hook stu_feed_pen, as a pen on the real tablet would send them.
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using STUTablet;

public static class Program
{
    [DllImport("libSTUTabletCore.so")]
    private static extern int stu_feed_pen(int x, int y, int press, int time);

    public static void Main(string[] args)
    {
        STUTabletControl tablet = new STUTabletControl();
        foreach (STUTablet.DataObject.WacomTablets found in tablet.listTablets(0))
            Console.WriteLine("tablet: vendor " + found.VendorId + ", product " + found.ProductId + ", uid " + found.Uid);
        tablet.EnsureConnected();
        Console.WriteLine("connected: " + tablet.GetModel() + ", sensor " + tablet.capabilities.MaxX + "x" + tablet.capabilities.MaxY +
            ", screen " + tablet.capabilities.LCDWidth + "x" + tablet.capabilities.LCDHeight);
        tablet.Clear();
        tablet.PenPressed += point => Console.WriteLine("pen at " + point.X + "," + point.Y + " pressure " + point.Pressure);
        tablet.StartCapture();
        for (int i = 0; i <= 20; i++)
            stu_feed_pen(1000 + i * 400, 3000 + (int)(2000 * Math.Sin(i / 3.0)), 600, i * 10);
        tablet.StopCapture();
        tablet.SaveSignature(args[0]);
        tablet.GetImage().Save(args[1], ImageFormat.Png);
        Console.WriteLine("saved " + tablet.PenPoints.Count + " points to " + args[0] + " and " + args[1]);
        tablet.DisconnectDevice();
    }
}
