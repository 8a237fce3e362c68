using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;                                   //for DLLImport

 #pragma warning disable 1591

// Wrapper for using often-used functions of the NI VISA (Virtual Instrument Software Architecture) library in .net languages
// The library "visa32.dll" must be located in the working directory or in the Windows Path
// http://digital.ni.com/manuals.nsf/websearch/B63DE7D809B085CE86256E6E00731340?openDocument&lang=de
// http://www.tek.com/support/faqs/how-do-i-use-visa-standard-microsoftr-visual-c-code-tektronix-oscilloscopes
    // http://www.ni.com/pdf/manuals/370423c.pdf

public class visactrl
{

	const string visaDll = "visa32.dll";

	public const uint VI_NULL = 0;
	public const uint VI_ATTR_SEND_END_EN = 0x3FFF0016;        /* VI_FALSE or VI_TRUE	         _VI_INT32_R */
	public const uint VI_ATTR_TERMCHAR = 0x3FFF0018;           /* termination character	       _VI_INT32_RW */
	public const uint VI_ATTR_TERMCHAR_EN = 0x3FFF0038;        /* VI_TRUE or VI_FALSE	         _VI_ATTR_UINT32_RW_LOCAL */
	public const uint VI_ATTR_TMO_VALUE = 0x3FFF001A;          /* timeout value in msec	       _VI_INT32_RW */
	public const uint VI_ATTR_MANF_ID = 0x3FFF00D9;            /* Manufacturer ID	         _VI_INT16_R	VI_ATTR_MANF_ID */
	public const uint VI_ATTR_MANF_NAME = 0xBFFF0072;          /* Manufacturer name	         _VI_STRING_R	VI_ATTR_MANF_NAME */
	public const uint VI_ATTR_RSRC_MANF_NAME = 0xBFFF0174;     /* Resource manufacturer name	 _VI_STRING_RW	VI_ATTR_RSRC_MANF_NAME */
	public const uint VI_ATTR_ASRL_AVAIL_NUM = 0x3FFF00AC;     /* # of bytes available in low-level I/O receive buffer	_VI_INT32_R ASRL */

	[DllImport(visaDll, EntryPoint = "viOpenDefaultRM", CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viOpenDefaultRM(out uint defaultRM);

	[DllImport(visaDll, EntryPoint = "viOpen",CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viOpen(uint defaultRM, string resource, uint mode, uint timeout, out uint session);

	[DllImport(visaDll, EntryPoint = "viClose",CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viClose(uint session );

	[DllImport(visaDll, EntryPoint = "viRead",CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viRead(uint session, [Out] byte[] buffer, uint count, out uint retCount );

	[DllImport(visaDll, EntryPoint = "viWrite",CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viWrite(uint session, string buffer, uint count, out uint retCount);



	[DllImport(visaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viSetAttribute(uint session, uint attrName, uint attrValue);

	[DllImport(visaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viSetAttribute(uint session, uint attrName, StringBuilder attrValue);

	[DllImport(visaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viGetAttribute(uint session, uint attrName, out uint attrValue);

	[DllImport(visaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int viGetAttribute(uint session, uint attrName, StringBuilder attrValue);


    
	// values defined in visa.h ( http://digital.ni.com/manuals.nsf/websearch/B63DE7D809B085CE86256E6E00731340?openDocument&lang=de )

	                         //*  Event handler success codes  */
	const ushort VI_QUEUE = 1;                 //Queue the events
	const ushort VI_HNDLR = 2;                 //Invoke the handler
	const ushort VI_SUSPEND_HNDLR = 4;         //Suspend handler invocation
	const ushort VI_ALL_MECH = 0xffff;         //Handle event by all mechanisms.
	const uint VI_EVENT_IO_COMPLETION = 0x3FFF2009;  // I/O completion    
	const uint VI_EVENT_TRIG = 0xBFFF200A;          // trigger event
	const uint VI_EVENT_SERVICE_REQ = 0x3FFF200B;   // service request
	const uint VI_EVENT_CLEAR = 0x3FFF200D;         // clear 
	const uint VI_EVENT_EXCEPTION = 0xBFFF200E;     // device  dependent
	const uint VI_EVENT_GPIB_CIC = 0x3FFF2012;      // controller i.c.
	const uint VI_EVENT_GPIB_TALK = 0x3FFF2013;     // addressed to T
	const uint VI_EVENT_GPIB_LISTEN = 0x3FFF2014;   // addressed to L
	const uint VI_EVENT_VXI_VME_SYSFAIL = 0x3FFF201D;       // VXI/VME SYSFAIL
	const uint VI_EVENT_VXI_VME_SYSRESET = 0x3FFF201E;      // VXI/VME SYSRESET
	const uint VI_EVENT_VXI_SIGP = 0x3FFF2020;      // VXI signal 
	const uint VI_EVENT_VXI_VME_INTR = 0xBFFF2021;  // VXI/VME interrupt
	const uint VI_EVENT_PXI_INTR = 0x3FFF2022;      // PXI interrupt
	const uint VI_EVENT_TCPIP_CONNECT = 0x3FFF2036; // TCPIP connection
	const uint VI_EVENT_USB_INTR = 0x3FFF2037;      // USB interrupt
	const uint VI_ALL_ENABLED_EVENTS = 0x3FFF7FFF;  /* all enabled (except VI_EVENT_PXI_INTR) events (Warning! When passed into viClose clears this event) */	

	const ushort VI_READ_BUF = 0x0001;      //  viIn...   buff  OperMode  		param1
	const ushort VI_WRITE_BUF = 0x0002;     //  viOut...  buff  OperMode		param1
	const ushort VI_IO_IN_BUF = 0x0010;     //  viReadSTAT ViAInt32 *		param1
	const ushort VI_IO_OUT_BUF = 0x0020;    //  viWriteSTAT ViAInt32 *		param1

	/*  Success Codes   */
	const int VI_SUCCESS = 0;
	const int VI_SUCCESS_EVENT_EN = 0x3FFF0002;   // The specified event is already enabled for at least one of the specified mechanisms.
	const int VI_SUCCESS_EVENT_DIS = 0x3FFF0003;  // Specified event is already disabled for at least one of the specified mechanisms.
	const int VI_SUCCESS_QUEUE_EMPTY = 0x3FFF0004;// Operation completed successfully, but queue was already empty.
	const int VI_SUCCESS_TERM_CHAR = unchecked((int)0x3FFF0005);  // The specified termination character was read.
	const int VI_SUCCESS_MAX_CNT = unchecked((int)0x3FFF0006);    // The number of bytes transferred is equal to the requested count.
	const int VI_SUCCESS_DEV_NPRESENT = 0x3FFF007D; // No device concerned by the session was found.
	const int VI_SUCCESS_TRIG_MAPPED = 0x3FFF007E; // The path from trigSrc to trigDest is already mapped.
	const int VI_SUCCESS_QUEUE_NEMPTY = 0x3FFF0080; // Operation completed successfully, but queue is not empty.
	const int VI_SUCCESS_NCHAIN = 0x3FFF0098;       // Event handled successfully. Do not invoke any other handlers on this session for this event.
	const int VI_SUCCESS_NESTED_SHARED = 0x3FFF0099; // Operation completed successfully, and this session has nested shared locks.
	const int VI_SUCCESS_NESTED_EXCLUSIVE = 0x3FFF009A; // Operation completed successfully, and this session has nested exclusive locks.
	const int VI_SUCCESS_SYNC = 0x3FFF009B; // Operation completed successfully, but operation was synchronous.


    /// <summary>
    /// Opens a session to the default resource manager.
    /// </summary>
    /// <param name="rm">Returns the resource manager session.</param>
    /// <returns>VISA status code.</returns>
	public int OpenDefaultRM(out uint rm)
	{
		return viOpenDefaultRM(out rm);
	}


    /// <summary>
    /// Opens a VISA session to the resource. The session is always opened with NULL access mode. 
    /// The successful code returned is the unique session that was opened for the resource.
    /// </summary>
    /// <param name="defaultRM">Resource manager session returned by OpenDefaultRM.</param>
    /// <param name="resource">String that identifies the resource. e.g. "USB0::0x0AAD::0xABFE::100001::INSTR"</param>
    /// <param name="timeout">Specifies the maximum time period (in milliseconds) that this operation waits before returning an error. VI_TMO_IMMEDIATE and VI_TMO_INFINITE are also valid values. </param>
    /// <param name="session">Unique session</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool Open(uint defaultRM, string resource, uint timeout, out uint session)
	{
		// Only exact VI_SUCCESS counts as success here, so a positive warning code from viOpen
		// (for example VI_SUCCESS_DEV_NPRESENT) is reported as failure.
		if( viOpen(defaultRM, resource, VI_NULL, timeout, out session) == VI_SUCCESS)
			return true;
		else
			return false;
	}


    /// <summary>
    /// Closes the specified session, event, or find list. 
    /// When a session is closed, all I/O associated with that session is terminated; and the session, along with all its associated data structures is destroyed.
    /// </summary>
    /// <param name="session">Unique session or object reference to close. The vi session you want to close. This specified session id was returned by viOpenDefaultRM().</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool Close(uint session)
	{
		if( viClose(session) == VI_SUCCESS)
			return true;
		else
			return false;
	}

    /// <summary>
    /// Read data from device.
    /// </summary>
    /// <param name="session">Unique session</param>
    /// <param name="buffer">Returned data</param>
    /// <param name="count">Maximum bytes to be read. Default: 2048 bytes</param>
    /// <param name="retCount">bytes read</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool Read(uint session, out string buffer, uint count, out uint retCount)
	{
		int retval;
        // A count of 0 means "use the 2048-byte default"; the buffer size is taken from count so
        // the native call never writes past the buffer it was told about.
        if (count == 0)
        { count = 2048; }
		byte[] bytes = new byte[count];
		retval = viRead(session, bytes, count, out retCount);
		// Negative VISA status codes are errors; positive ones such as VI_SUCCESS_TERM_CHAR or
		// VI_SUCCESS_MAX_CNT still mean data was read, so only the sign is tested.
		if (retval < 0)
		{
			// On failure buffer is set to empty rather than left null, so callers can use it
			// without a null check.
			buffer = "";
			return false;
		}
		else
		{
			// Only the first retCount bytes are valid; asking for 2048 and getting 12 back
			// yields a 12-character string, one character a byte, zero bytes included.
			buffer = Encoding.GetEncoding(28591).GetString(bytes, 0, (int)retCount);
			return true;
		}
	}



    /// <summary>
    /// Writes formatted data to a device.
    /// </summary>
    /// <param name="session">Unique session</param>
    /// <param name="buffer">Characters to be output</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool Write(uint session, string buffer)
	{
		uint count;
		uint retCount;
		// The length is taken in characters and the ANSI marshalling sends one byte per character,
		// so count is also the number of bytes written.
		count = (uint)buffer.Length;
		if (viWrite(session, buffer, count, out retCount) == VI_SUCCESS){
			// A write that succeeds but transfers fewer bytes than requested is also treated as
			// failure.
			if (retCount == count){
				return true;
			}
		}
		return false;
	}


    /// <summary>
    /// Specifies the state of an attribute for a specific VISA resource instance.
    /// </summary>
    /// <param name="session">Specifies a VISA object reference. For this function, the session specifies the VISA resource whose attribute to set. The session was originally returned by the viOpenDefaultRM() operation to open the specified instance of VISA.</param>
    /// <param name="attrname">Specifies the attribute to be modified.</param>
    /// <param name="attrvalue">Specifies the value to set the attribute to.</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool SetAttribute(uint session, uint attrname, uint attrvalue)
	{

		// Unlike Read, only VI_SUCCESS counts here; any warning status from the library returns
		// false.
		if (viSetAttribute(session, attrname, attrvalue) == VI_SUCCESS)
			return true;
		else
			return false;

	}

    /// <summary>
    /// Retrieve the state of an attribute.
    /// </summary>
    /// <param name="session">Specifies a VISA object reference. For this function, the session specifies the VISA resource whose attribute to set. The session was originally returned by the viOpenDefaultRM() operation to open the specified instance of VISA.</param>
    /// <param name="attrname">Specifies the attribute to be retrieved. </param>
    /// <param name="attrvalue">Returns the retrieved value of the specified attribute.</param>
    /// <returns>True if successfull. False if not.</returns>
	public bool GetAttribute(uint session, uint attrname, out uint attrvalue)
	{
		if (viGetAttribute(session, attrname, out attrvalue) == VI_SUCCESS)
			return true;
		else
			return false;
	}

    /// <summary>
    /// Parses with the invariant culture, so instrument replies such as "1.5E-3" work whatever the
    /// Windows locale; on bad input it returns NaN instead of throwing.
    /// </summary>
    public double ParseDouble(string number)
    {
        double val = double.NaN;
        if (double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out val))
            return val;
        else
            return double.NaN;
    }

    public int ParseInt(string number)
    {
        // Unlike ParseDouble this throws on bad input (FormatException or OverflowException), and
        // it accepts only integer syntax under the invariant culture.
        return int.Parse(number, System.Globalization.NumberFormatInfo.InvariantInfo);       
    }
}
