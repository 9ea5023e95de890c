/*
 * Wraps the native tablet library behind a managed control, with extern declarations and interop
 * structs that mirror its entry points. Most public methods first call EnsureConnected, which
 * connects on demand and records the device's Capabilities. StartCapture registers HandlePenValues
 * as the native callback; each sample is scaled from tablet units to LCD pixels, stored in a
 * locked point list and raised through PenPressed. Snapshots of that list feed bitmap rendering,
 * XML signature export and saving. Overloads without a device id and uid pass zeros for both.
 */
using System;
using System.Runtime.InteropServices;
using STUTablet.DataObject;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.IO;

namespace STUTablet
{
	/// <summary>
	/// Receives the same PenPoint instance that is stored in the point list, so changing it also
	/// changes the recorded signature.
	/// </summary>
	public delegate void PenPressedHandler(PenPoint args);

	public class STUTabletControl
	{
		#region External Definitions

		private delegate bool PenValuesHandler(PEN penValues);

		internal struct PEN
		{
			public int x;
			public int y;
			public int press;
			public int sw;
			public int time;
		}

		/// <summary>
		/// Returned by value from GetCapabilities; DoConnect copies the other fields only when
		/// got_capabilities equals 1.
		/// </summary>
		internal struct CAPS
		{
			public int got_capabilities; // 1 if successful
			public int max_x;
			public int max_y;
			public int max_press;
			public int lcd_width;
			public int lcd_height;
		}

		internal struct PENPROPS
		{
			public int width;
			public int colour;
		}

		/// <summary>
		/// listTablets reads an array of these from native memory, stepping by Marshal.SizeOf of
		/// this struct, which is twelve bytes for its three ints.
		/// </summary>
		internal struct WACOMTABLET
		{
			public int vendorid;
			public int productid;
			public int uid;
		}

        [DllImport("STUTabletCore.dll", EntryPoint = "BeginCapture")]
		static extern bool BeginCapture(bool zeroPressure);

        [DllImport("STUTabletCore.dll", EntryPoint = "EndCapture")]
		static extern bool EndCapture();

        [DllImport("STUTabletCore.dll", EntryPoint = "isConnected")]
		static extern bool isConnected();

        [DllImport("STUTabletCore.dll", EntryPoint = "Connect")]
		static extern bool Connect(int h, int nPort);

        [DllImport("STUTabletCore.dll", EntryPoint = "ConnectByUid")]
		static extern bool ConnectByUid(int h, int nPort, int device_id, UInt64 device_uid);

        [DllImport("STUTabletCore.dll", EntryPoint = "GetUID")]
		static extern UInt64 GetUID();

        [DllImport("STUTabletCore.dll", EntryPoint = "SetUID")]
		static extern UInt64 SetUID(String uid);

        [DllImport("STUTabletCore.dll", EntryPoint = "Disconnect")]
		static extern int Disconnect();

        [DllImport("STUTabletCore.dll ", EntryPoint = "onCDllCallback")]
		static extern void onCDllCallback(PenValuesHandler cb);

        [DllImport("STUTabletCore.dll ", EntryPoint = "GetCapabilities")]
		static extern CAPS GetCapabilities();

        [DllImport("STUTabletCore.dll", EntryPoint = "ClearScreen")]
		static extern bool ClearScreen();

        [DllImport("STUTabletCore.dll", EntryPoint = "SetClearScreenColour")]
		static extern bool SetClearScreenColour(int colour);

        [DllImport("STUTabletCore.dll", EntryPoint = "GetClearScreenColour")]
		static extern int GetClearScreenColour();

        [DllImport("STUTabletCore.dll", EntryPoint = "SetPenProperties")]
		static extern bool SetPenProperties(int width, int colour);

        [DllImport("STUTabletCore.dll ", EntryPoint = "GetPenProperties")]
		static extern PENPROPS GetPenProperties();

        [DllImport("STUTabletCore.dll", EntryPoint = "SetBacklightBrightness")]
		static extern bool SetBacklightBrightness(int brightness);

        [DllImport("STUTabletCore.dll", EntryPoint = "GetBacklightBrightness")]
		static extern int GetBacklightBrightness();

        [DllImport("STUTabletCore.dll", EntryPoint = "setImage", CharSet = CharSet.Ansi)]
		extern static Int32 setImage(String path);

        [DllImport("STUTabletCore.dll", EntryPoint = "setnoZImage")]
		static extern int setnoZImage(int len, byte[] data);

        [DllImport("STUTabletCore.dll", EntryPoint = "setInkingMode")]
		static extern bool setInkingMode(int mode);

        [DllImport("STUTabletCore.dll", EntryPoint = "enableTimecount")]
		static extern bool enableTimecount();

        [DllImport("STUTabletCore.dll", EntryPoint = "disableTimecount")]
		static extern bool disableTimecount();

        [DllImport("STUTabletCore.dll", EntryPoint = "setHandwritingArea")]
		static extern bool setHandwritingArea(uint leftx, uint lefty, uint rightx, uint righty);

        /// <summary>
        /// Returns a pointer to native memory that listTablets walks; a zero pointer is treated as
        /// an empty list.
        /// </summary>
        [DllImport("STUTabletCore.dll", EntryPoint = "listDevices")]
		static extern System.IntPtr listDevices(int h, int nPort, int device_id);

        [DllImport("STUTabletCore.dll", EntryPoint = "GetModelNumber")]
		static extern System.IntPtr GetModelNumber();

        #endregion
        #region Data Members

        /// <summary>
        /// Stays null until DoConnect runs and is replaced with a new object on each DoConnect;
        /// GetPenCoords and GetImage read it.
        /// </summary>
        public Capabilities capabilities;
		public PenProperties penproperties;

		/// <summary>
		/// Keeps the callback delegate reachable for the control's lifetime, so garbage collection
		/// cannot reclaim it while native code may still call it.
		/// </summary>
		private PenValuesHandler handler;
		/// <summary>
		/// Shared by the native callback and the readers; every access in this class locks on this
		/// list object.
		/// </summary>
		private PenPointList _penPoints = new PenPointList();

		#endregion
		#region Properties

		/// <summary>
		/// Copies the list under the lock so callers can enumerate it while more samples arrive;
		/// the PenPoint objects are shared, not cloned.
		/// </summary>
		public PenPointList PenPoints
		{
			get
			{
				PenPointList newList;
				lock (_penPoints)
				{
					newList = new PenPointList();
					foreach (PenPoint point in _penPoints)
					{
						newList.Add(point);
					}
				}
				return newList;
			}
		}

		/// <summary>
		/// Serialises the signature to an XML string with XmlSerializer, then parses that string
		/// back into an XmlDocument.
		/// </summary>
		public XmlDocument GetSignatureDocument()
		{
			XmlDocument doc = new XmlDocument();
			string xmlStr = STUTabletHelpers.SerializeObject(GetSignature());
			doc.LoadXml(xmlStr);
			return doc;
		}
		/// <summary>
		/// Points is the copy that PenPoints takes under the lock, so the driver can go on adding
		/// points while it is serialised.
		/// </summary>
		public SignatureData GetSignature()
		{
			SignatureData sig = new SignatureData();
			sig.Points = PenPoints;
			return sig;
		}

		public void SaveSignature(String path)
		{
			GetSignatureDocument().Save(path);
		}

		private static void Log(Exception e)
		{
			Log(e.ToString());
		}

		/// <summary>
		/// Writes only while STUTabletConfig.Logging is on; LogToFile swallows write errors.
		/// </summary>
		private static void Log(String msg)
		{
			if (STUTabletConfig.Logging)
			{
				STUTabletHelpers.LogToFile(msg, STUTabletConfig.LogFileName);
			}
		}


		#endregion

		public STUTabletControl()
		{
			handler = new PenValuesHandler(HandlePenValues);
		}

		public event PenPressedHandler PenPressed;

		/// <summary>
		/// Returns true at once when nothing is connected. Otherwise it unregisters the callback,
		/// ends capture without checking the result, and reports success only when the native
		/// Disconnect returns 0.
		/// </summary>
		public bool DisconnectDevice(int device_id, UInt64 uid)
		{
			if (!(isConnected())) { return true; }
			// Demonstrate disabling a callback - used on disconnect / exit of app
			onCDllCallback(null);
			EndCapture();
			int retCode = Disconnect();
			return (retCode == 0) ? true : false;
		}

		public bool DisconnectDevice()
		{
			return DisconnectDevice(0, 0);
		}

		/// <summary>
		/// Like DisableTimecount, setHandwritingSpace and StopCapture, this checks isConnected
		/// directly and never connects on demand; with no device it throws
		/// InvalidOperationException.
		/// </summary>
		public bool EnableTimecount()
		{
			if (!(isConnected())) { ThrowNotConnectedException(); }
			if (!(enableTimecount())) { return false; }
			
			return true;
		}

		public bool DisableTimecount()
		{
			if (!(isConnected())) { ThrowNotConnectedException(); }
			if (!(disableTimecount())) { return false; }

			return true;
		}

		public bool setHandwritingSpace(uint leftx, uint lefty, uint rightx, uint righty)
		{
			if (!(isConnected())) { ThrowNotConnectedException(); }
			if (!(setHandwritingArea(leftx, lefty, rightx, righty))) { return false; }

			return true;
		}

		/// <summary>
		/// The callback is removed before EndCapture, so no further samples are added to the list
		/// even if ending the capture fails and throws.
		/// </summary>
		public void StopCapture()
		{
			if (!(isConnected())) { ThrowNotConnectedException(); }
			onCDllCallback(null);

			if (!(EndCapture())) { ThrowEndCaptureFailed(); }
		}

		/// <summary>
		/// Keeps only the low 32 bits of the native UID; for example, 0x100000005 becomes 5.
		/// </summary>
		public UInt64 getTabletUID(int device_id, UInt64 uid)
		{
			if (!(EnsureConnected(device_id, uid))) { ThrowNotConnectedException(); }
			UInt64 uid_number = GetUID() & 0xFFFFFFFF;
			return uid_number;
		}

		public UInt64 getTabletUID()
		{
			UInt64 uid = getTabletUID(0, 0);
			return uid;
		}

		public void setTabletUID(String uid)
		{
			if (!(EnsureConnected(0, 0))) { ThrowNotConnectedException(); }
			SetUID(uid);
		}

		/// <summary>
		/// Empties the stored points before connecting, so they are gone even if the connection
		/// then fails and throws. ClearScreen runs only if setting the colour succeeded; the
		/// overloads pass 65535 as the colour when none is given.
		/// </summary>
		public bool Clear(int device_id, UInt64 uid, Int32 colour)
		{
			// Clearing a signature first.
			lock (_penPoints) { _penPoints.Clear(); }
			
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			bool ret = SetClearScreenColour(colour);
			if (!(ret)) { return ret; }
			ret = ClearScreen();
			return ret;
		}

		public bool Clear(int device_id, UInt64 uid)
		{
			return Clear(device_id, uid, 65535);
		}

		public bool Clear()
		{
			return Clear(0, 0, 65535);
		}

		public bool Clear(int colour)
		{
			return Clear(0, 0, colour);
		}

		public bool SetPenProps(int device_id, UInt64 uid, int width, int colour)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			bool ret = SetPenProperties(width, colour);
			return ret;
		}

		public bool SetPenProps(int width, int colour)
		{
			return SetPenProps(0, 0, width, colour);
		}

		/// <summary>
		/// The result goes into the penproperties field; the return value is always true once
		/// connected.
		/// </summary>
		public bool GetPenProps(int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			PENPROPS penprops = GetPenProperties();
			penproperties = new STUTablet.DataObject.PenProperties();
			penproperties.Colour = penprops.colour;
			penproperties.Width = penprops.width;
			return true;
		}

		public bool GetPenProps()
		{
			return GetPenProps(0, 0);
		}

		/// <summary>
		/// Reads ten WACOMTABLET entries at base + count * structSize, so entry 3 starts at byte
		/// offset 36. Entries with vendorid of 0 or less are skipped, so the result can hold fewer
		/// than ten entries or none. This method never connects.
		/// </summary>
		public ArrayList listTablets(int device_id)
		{
			WACOMTABLET t;
			ArrayList dArr = new ArrayList();
			// All fields are assigned so that t counts as definitely assigned when
			// Marshal.SizeOf(t) takes it by value.
			t.productid = 0;
			t.vendorid = 0;
			t.uid = 0;
			int t2_len = 10;

			int count;
			int structSize = Marshal.SizeOf(t);
			IntPtr intPtr = listDevices(1, 0, device_id);
			if (intPtr.ToInt64() == 0)
				return dArr;

			for (count = 0; count < t2_len; count++)
			{
				IntPtr ip = new IntPtr(intPtr.ToInt64() + structSize * count);
				t = (WACOMTABLET)Marshal.PtrToStructure(ip, typeof(WACOMTABLET));
				WacomTablets d = new WacomTablets();
				d.ProductId = t.productid;
				d.VendorId = t.vendorid;
				d.Uid = t.uid;

				// Sometimes it can return blank entries - don't add these.
				if (t.vendorid > 0)
				{
					dArr.Add(d);
				}
			}
			return dArr;
		}

		/// <summary>
		/// A zero pointer from GetModelNumber yields null, because PtrToStringAnsi returns null for
		/// IntPtr.Zero.
		/// </summary>
		public string GetModel()
		{
			if (!EnsureConnected()) { ThrowNotConnectedException(); }
			IntPtr modelptr = GetModelNumber();
			string sModelNumber = Marshal.PtrToStringAnsi(modelptr);
			return sModelNumber;
		}

		public bool SetTabletBackLight(int device_id, UInt64 uid, int brightness)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			bool ret = SetBacklightBrightness(brightness);
			return ret;
		}

		public bool SetTabletBackLight(int brightness)
		{
			return SetTabletBackLight(0, 0, brightness);
		}

		public int GetTabletBackLight(int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			int ret = GetBacklightBrightness();
			return ret;
		}

		public int GetTabletBackLight()
		{
			return GetTabletBackLight(0, 0);
		}

		public int GetClearScreenCol(int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			int scol = GetClearScreenColour();
			return scol;
		}

		public int GetClearScreenCol()
		{
			return GetClearScreenCol(0, 0);
		}

		private void ThrowNotConnectedException()
		{
			throw new InvalidOperationException("Device is not connected");
		}

		private void ThrowCaptureFailed()
		{
			throw new InvalidOperationException("Failed to start capturing");
		}

		private void ThrowEndCaptureFailed()
		{
			throw new InvalidOperationException("Failed to stop capturing");
		}

		private void ThrowImageUploadFailed()
		{
			throw new InvalidOperationException("Failed to upload image to Tablet.");
		}

		/// <summary>
		/// A native result of 0 becomes InvalidOperationException; the path is logged only after an
		/// upload that did not fail.
		/// </summary>
		public void SetImage(String path, int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }

			int res = setImage(path);
			if (res == 0) { ThrowImageUploadFailed(); }
			Log("setImage=" + path);
		}

		public void SetImage(String path)
		{
			SetImage(path, 0, 0);
		}

		/// <summary>
		/// Rewinds to position 0 and reads Length bytes into one buffer, so the stream must support
		/// seeking and Length. The bytes go to setnoZImage unchanged, and nothing is logged.
		/// </summary>
		public void SetImage(Stream imageStream, int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }

			long imgLen = imageStream.Length;
			byte[] buf = new Byte[imgLen];
			imageStream.Position = 0;
			imageStream.Read(buf, 0, (int)imgLen);

			int res = setnoZImage(buf.Length, buf);
			if (res == 0) { ThrowImageUploadFailed(); }
		}

		public void SetImage(Stream imageStream)
		{
			SetImage(imageStream, 0, 0);
		}

		public void SetInkingMode(bool inking, int device_id, UInt64 uid)
		{
			if (!EnsureConnected(device_id, uid)) { ThrowNotConnectedException(); }
			int t;
			if (inking) { t = 1; } else { t = 0; }
			setInkingMode(t);
		}

		public void SetInkingMode(bool inking)
		{
			SetInkingMode(inking, 0, 0);
		}

		/// <summary>
		/// A fresh Capabilities object replaces the old one even when the query fails, which leaves
		/// every field at zero. On that failure the device is disconnected and false is returned,
		/// whatever ConnectByUid reported; otherwise the ConnectByUid result is returned.
		/// </summary>
		private bool DoConnect(int device_id, UInt64 uid)
		{
			bool doConnect = ConnectByUid(1, 0, device_id, uid);
			Log("echo: Tablet Connection: " + isConnected());
			CAPS caps = GetCapabilities();

			capabilities = new Capabilities();
			if (caps.got_capabilities == 1)
			{
				capabilities.MaxPress = caps.max_press;
				capabilities.MaxX = caps.max_x;
				capabilities.MaxY = caps.max_y;
				capabilities.LCDWidth = caps.lcd_width;
				capabilities.LCDHeight = caps.lcd_height;
				Log("Capabilities are: " + capabilities);
			}
			else
			{
				Log("Error getting capabilities! Disconnecting from device (if connected).");
				if (!(DisconnectDevice()))
				{
					Log("Error disconnecting from Tablet.");
				}
				return false;
			}
			return doConnect;
		}

		/// <summary>
		/// device_id and uid matter only when nothing is connected yet; an existing connection is
		/// reused as it is, and capabilities is left untouched.
		/// </summary>
		public bool EnsureConnected(int device_id, UInt64 uid)
		{
			bool okay = isConnected();
			if (!okay) { okay = DoConnect(device_id, uid); }
			return okay;
		}

		public bool EnsureConnected()
		{
			bool okay = EnsureConnected(0, 0);
			return okay;

		}

		/// <summary>
		/// Capture begins before the callback is registered; if BeginCapture fails, the method
		/// throws and registers no callback. The overloads default zeroPressure to true.
		/// </summary>
		public void StartCapture(int device_id, UInt64 uid, bool zeroPressure)
		{
			// Connect
			if (!EnsureConnected(device_id, uid))
			{
				ThrowNotConnectedException();
			}
			if (!(BeginCapture(zeroPressure))) { ThrowCaptureFailed(); }
			onCDllCallback(handler);
		}

		public void StartCapture(int device_id, UInt64 uid)
		{
			StartCapture(device_id, uid, true);
		}

		public void StartCapture(bool zeroPressure)
		{
			StartCapture(0, 0, zeroPressure);
		}

		public void StartCapture()
		{
			StartCapture(0, 0, true);
		}

		/// <summary>
		/// The point is added under the lock, and PenPressed is raised after the lock is released,
		/// so the lock is not held while subscribers run.
		/// </summary>
		private bool HandlePenValues(PEN pen)
		{
			PenPoint pt = GetPenCoords(pen);			// penvalues from wacom tablet
			lock (_penPoints) { _penPoints.Add(pt); }
			if (PenPressed != null)
			{
				PenPressed(pt);
			}
			return false; // Don't handle
		}

		/// <summary>
		/// Renders the full LCD area from capabilities, which must already be filled by a
		/// connection made through DoConnect.
		/// </summary>
		public Bitmap GetImage()
		{
			return GetImage(new Rectangle(0, 0, capabilities.LCDWidth, capabilities.LCDHeight));
		}

		/// <summary>
		/// Fills a white bitmap the size of rect and draws the strokes in black, shifted by rect's
		/// origin: with rect at (10, 20), a point at (15, 25) lands at (5, 5).
		/// </summary>
		public Bitmap GetImage(Rectangle rect)
		{
			Bitmap image = new Bitmap(rect.Width, rect.Height);
			Graphics gr = Graphics.FromImage(image);
			SolidBrush b = new SolidBrush(Color.White);
			gr.FillRectangle(b, 0, 0, rect.Width, rect.Height);
			STUTabletHelpers.DrawPoints(PenPoints, gr, Color.Black, new Point(rect.X, rect.Y));
			return image;
		}

		/// <summary>
		/// Computes val * scaleTo / scaleFrom in decimal and rounds with Math.Round's default,
		/// which sends midpoints to even: 4800 scaled from 9600 to 320 gives 160, and 2.5 becomes
		/// 2. A scaleFrom of 0 throws DivideByZeroException.
		/// </summary>
		private int Scale(int scaleTo, int scaleFrom, decimal val)
		{
			decimal proportion = (decimal)scaleTo / scaleFrom;
			// find out percentage to multiply by
			decimal preRound = val * proportion;
			int toRet = (int)Math.Round(preRound);
			return toRet;
		}

		/// <summary>
		/// Divides by MaxX and MaxY, so capabilities must be filled; the unscaled x and y are kept
		/// as RawX and RawY.
		/// </summary>
		private PenPoint GetPenCoords(PEN pen)
		{
			// returns the x and y coords relative to on-tablet (LCD) view
			int new_x = Scale(capabilities.LCDWidth, capabilities.MaxX, pen.x);
			int new_y = Scale(capabilities.LCDHeight, capabilities.MaxY, pen.y);
			PenPoint pt = new PenPoint(new_x, new_y, pen.press, pen.time, pen.x, pen.y);

			return pt;
		}

	}
}
