/*
 * Static helpers used by the control: DrawPoints renders stored pen samples as line segments,
 * SerializeObject turns an object into an XML string for signature export, and LogToFile appends
 * log lines.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Xml;
using STUTablet.DataObject;

namespace STUTablet
{
	public class STUTabletHelpers
	{
		public static void DrawPoints(PenPointList points, Graphics graphics, Color penColour)
		{
			DrawPoints(points, graphics, penColour, new Point(0, 0));
		}
		/// <summary>
		/// Joins neighbouring points only when both have pressure above 0, so a zero-pressure
		/// sample breaks the stroke: pressures 5, 7, 0, 4, 6 give segments 0–1 and 3–4. The offset
		/// is subtracted from every point.
		/// </summary>
		public static void DrawPoints(PenPointList points, Graphics graphics, Color penColour, Point offset)
		{
			Pen penToDrawWith = new Pen(penColour);

			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			for (int i = 1; i < points.Count; i++)
			{
				if (points[i].Pressure > 0 && points[i - 1].Pressure > 0)
				{
					int x1 = points[i - 1].X - offset.X;
					int y1 = points[i - 1].Y - offset.Y;
					int x2 = points[i].X - offset.X;
					int y2 = points[i].Y - offset.Y;

					graphics.DrawLine(penToDrawWith, new Point(x1, y1), new Point(x2, y2));
				}
			}
		}

		public static String SerializeObject(object pObject)
		{
			String XmlizedString = null;
			MemoryStream memoryStream = new MemoryStream();
			XmlSerializer xs = new XmlSerializer(pObject.GetType());
			// Writes UTF-8 without a byte order mark, so the decoded string begins directly with
			// the XML.
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false));
			xs.Serialize(xmlTextWriter, pObject);
			memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
			XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
			return XmlizedString;
		}

		/// <summary>
		/// Appends one line; an empty file name skips writing, and any exception from the write is
		/// swallowed.
		/// </summary>
		public static void LogToFile(String msg, String fileName)
		{
			if (fileName.Length > 0)
			{
				try
				{
					using (StreamWriter sw = new StreamWriter(fileName, true, System.Text.Encoding.UTF8))
					{
						sw.WriteLine(msg);
						sw.Flush();
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private static String UTF8ByteArrayToString(Byte[] characters)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			String constructedString = encoding.GetString(characters);
			return (constructedString);
		}


	}
}
