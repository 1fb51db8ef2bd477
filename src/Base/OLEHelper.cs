using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
	/// <summary>
	/// Helper functions to extract the image portion from a ms-OLE binary object. OLE Paintbrush objects are used for image storage, thus
	/// the function set does not offer support for other OLE objects. 
	/// </summary>
	[ComVisible(false)]
	public static class OLEHelper
	{
		/// <summary>
		/// Extracts ms-OLE data from an OLE packed 
		/// </summary>
		/// <param name="OLEObj">OLE object as byte array</param>
		/// <returns>Byte array of the image portion</returns>
		public static byte[] GetBitmapFromOLE(byte[] OLEObj)
		{
			// First check if the provided data is indeed an ole object
			if (OLEObj.Length < 4)
				throw new OLEHelperException("The provided byte array is too short");

			// Only inputs whose first two bytes are 21 and 28 are accepted.
			if (OLEObj[0] != 21 || OLEObj[1] != 28)
				throw new OLEHelperException("The provided byte array does not conform with OLE format");


			// The OLE sizer array is 28 bytes long, the size bits are at index 2 and 3.
			// The header info is in the OLE byte array start part from index 4 to OleSize-1
			int oleSize = OLEObj[3] * 256 + OLEObj[2];

			// Check if the OLE data references ms paint, which is the only ole-object handled properly.
			string classstring = Encoding.ASCII.GetString(OLEObj, oleSize + 12, 6);
			// oleSize is little-endian from bytes 2 and 3, e.g. 0x2F, 0x00 gives 47. The class
			// name is read as 6 ASCII bytes at oleSize + 12, and GetString throws if the array is
			// too short for that.
			if (classstring != "PBrush") 
				throw new OLEHelperException("The provided byte array is not an OLE Paintbrush object");

			// Search for 'BM' index in the header, not entirely correct, but last resort...
            string headerMarker = Encoding.ASCII.GetString(OLEObj, oleSize, Math.Min(512, OLEObj.Length - oleSize));
            // ASCII decoding maps one byte to one char, so this index is also the byte offset from
            // oleSize. Only the first 512 bytes after the header are searched.
            int bitmapBegin = headerMarker.IndexOf("BM");

			// Check if the bitmap marker (BM) was found.
			if ( bitmapBegin < 1)
				throw new OLEHelperException("The provided byte array is not a valid bitmap");

			// create bitmap byte buffer
			byte[] bitmapBuffer = (byte[])Array.CreateInstance(typeof(System.Byte), OLEObj.Length - oleSize - bitmapBegin);
			//copy bitmap data
			try
			{
				// Everything from the "BM" marker to the end of the input is copied, and the
				// buffer length matches that count exactly.
				Array.Copy(OLEObj, oleSize + bitmapBegin, bitmapBuffer, 0, (OLEObj.Length - oleSize - bitmapBegin));
			}
	        catch (Exception exp)
			{
				// Copy failures are rethrown as OLEHelperException, so callers need only catch
				// that one type.
				throw new OLEHelperException("OLEHelper error has occured. See inner exception for details.", exp);
			}
			return bitmapBuffer;
		}
		public static byte[] GetObjectFromOLE(byte[] OLEObj)
		{
			// The package header supplies its own size, and the object header is parsed at that
			// offset.
			OLEPackageHeader oleHeader = new OLEPackageHeader(OLEObj);
			OLEHeader oleData = new OLEHeader(OLEObj, oleHeader.size);

			// create object byte buffer
			byte[] dataBuffer = (byte[])Array.CreateInstance(typeof(System.Byte), oleData.data_length);

			// Copy raw data
			try
			{
				// The raw data starts after both headers, at oleHeader.size + oleData.size.
				Array.Copy( OLEObj, oleHeader.size + oleData.size, dataBuffer, 0, oleData.data_length);
			}
			catch (Exception exp)
			{
				throw new OLEHelperException("OLEHelper error has occured. See inner exception for details.", exp);
			}

			return dataBuffer;
		}
	}

	/// <summary>
	/// OLE package header but not implemented.
	/// </summary>
	public struct OLEPackageHeader
	{
		/// <summary>Compound file magic bits (OLE).</summary>
		public short signature;
		/// <summary>OLE structure size.</summary>
		public short size;
		/// <summary>Packaged object type</summary>
		public uint object_type;
		/// <summary>Length of object name.</summary>
		public short friendly_name_length;
		/// <summary>Length of class name.</summary>
		public short class_name_length;
		/// <summary>OLE object size.</summary>
		public int object_size;
		/// <summary>OLE object name.</summary>
		public string friendly_name;
		/// <summary>OLE class name.</summary>
		public string class_name;

		/// <summary>
		/// Initializes and OLE packager data structure.
		/// </summary>
		/// <param name="header">Byte array containing an OLE object.</param>
		public OLEPackageHeader(byte[] header)
		{
			if (header.Length < 18)
				throw new OLEHelperException("OLE package header is too short");

			// This is read little-endian. 7189 is 28 * 256 + 21, so it accepts the same first two
			// bytes as GetBitmapFromOLE.
			signature = (short)(header[1] * 256 + header[0]);
			if (signature != 7189)
				throw new OLEHelperException("The provided byte array does not conform with OLE format");

			size = (short) (header[3] * 256 + header[2]);

			// Bytes 12 and 13 are read little-endian.
			object_size = (short) (header[13] * 256 + header[12]);

			// A struct constructor must assign every field, so the fields that are not parsed are
			// set to zero or "".
			object_type = 0;
			friendly_name_length = 0;
			class_name_length = 0;
			friendly_name = "";
			class_name = "";
		}
	}

	/// <summary>
	/// OLE data header but not implemented.
	/// </summary>
	public struct OLEHeader
	{
		/// <summary>OLE object version number.</summary>
		public uint version;
		/// <summary>OLE object data type.</summary>
		public uint format;
		/// <summary>Object filename length.</summary>
		public int object_name_length;
		/// <summary>Orignialfilename of the OLE object.</summary>
		public string object_name;
		/// <summary>Reserved space 1.</summary>
		public int reserved_1;
		/// <summary>Reserved space 2.</summary>
		public int reserved_2;
		/// <summary>Length of the OLE object data (without header).</summary>
		public int data_length;
		/// <summary>Size of the OLE object header.</summary>
		public int size;

		/// <summary>
		/// Initialized an OLE data encapsulation structure from an OLE packaged object.
		/// </summary>
		/// <param name="OLEPackage">Byte array containing an OLE object.</param>
		/// <param name="OLE_header_offset">Seek index pointing at the start of the OLE data.</param>
		public OLEHeader(byte[] OLEPackage, int OLE_header_offset)
		{
			// This is a 32-bit little-endian value at offset + 8, e.g. bytes 05 00 00 00 give 5.
			object_name_length = (int) (OLEPackage[OLE_header_offset + 8+3] * 16777216  + OLEPackage[OLE_header_offset + 8+2] * 65536 + OLEPackage[OLE_header_offset + 8+1] * 256 + OLEPackage[OLE_header_offset + 8]);
			// 12 fixed bytes, the name, then three 4-byte fields; a name length of 5 gives 29.
			size = 12 + object_name_length + 4+4+4;

			// The length occupies the four bytes at 20 + name length, which end exactly at size,
			// so the data begins straight after it.
			data_length = (OLEPackage[OLE_header_offset + object_name_length + 20+3] * 16777216  + OLEPackage[OLE_header_offset + object_name_length + 20+2] * 65536 + OLEPackage[OLE_header_offset + object_name_length + 20+1] * 256 + OLEPackage[OLE_header_offset + object_name_length + 20]);
			
			// These fields are not parsed; they are zeroed only to satisfy the struct
			// definite-assignment rule.
			version = 0;
			format = 0;
			object_name = "";
			reserved_1 = 0;
			reserved_2 = 0;
		}
	}

	/// <summary>
	/// OLE helper exception class.
	/// </summary>
	public class OLEHelperException : Exception
	{
		/// <summary>New instance with a default message.</summary>
		public OLEHelperException()
			: base("OLEHelper error has occured.")
		{
		}

		/// <summary>New instance with a custom message.</summary>
		public OLEHelperException(string msg) : base(msg) 
		{
		}
	
		/// <summary>New instance containing another exception.</summary>
		public OLEHelperException(string msg, Exception innerException) : base(msg, innerException) 
		{		  
		}
	}
}
