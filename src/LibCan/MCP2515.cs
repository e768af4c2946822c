/*
 * Maps the CAN controller's register addresses, instruction codes and bit fields to named byte
 * constants, so callers can build command bytes and test register values by name instead of by raw
 * number. Register groups repeat fixed layouts, so an address inside a group is the group base
 * plus a constant offset. Bit-field constants are single bits or aligned multi-bit fields, so they
 * combine with OR and are tested with AND against a mask.
 */
using Minenor.LibModbus.Utility;

namespace Minenor.LibCan
{
	/// <summary>
	/// MCP2515 CAN IC Register Descriptions
	/// </summary>
	internal static class MCP2515 
	{
		// Register Description
		public const byte RXF0SIDH	 = 0x00;
			public const byte RXF0SIDL   = 0x01;
			public const byte RXF0EID8   = 0x02;
			public const byte RXF0EID0   = 0x03;

		/// <summary>
		/// Each acceptance filter takes four consecutive addresses (SIDH, SIDL, EID8, EID0), so
		/// filter n of 0–2 starts at 4·n, e.g. RXF2 at 0x08.
		/// </summary>
		public const byte RXF1SIDH   = 0x04;
			public const byte RXF1SIDL   = 0x05;
			public const byte RXF1EID8   = 0x06;
			public const byte RXF1EID0   = 0x07;

		public const byte RXF2SIDH   = 0x08;
			public const byte RXF2SIDL   = 0x09;
			public const byte RXF2EID8   = 0x0A;
			public const byte RXF2EID0   = 0x0B;

		public const byte CANSTAT    = 0x0E;
		public const byte CANCTRL    = 0x0F;

		/// <summary>
		/// Filters 3–5 resume the four-byte stride at 0x10, after CANSTAT and CANCTRL take 0x0E and
		/// 0x0F.
		/// </summary>
		public const byte RXF3SIDH   = 0x10;
			public const byte RXF3SIDL   = 0x11;
			public const byte RXF3EID8   = 0x12;
			public const byte RXF3EID0   = 0x13;

		public const byte RXF4SIDH   = 0x14;
			public const byte RXF4SIDL   = 0x15;
			public const byte RXF4EID8   = 0x16;
			public const byte RXF4EID0   = 0x17;

		public const byte RXF5SIDH   = 0x18;
			public const byte RXF5SIDL   = 0x19;
			public const byte RXF5EID8   = 0x1A;
			public const byte RXF5EID0   = 0x1B;

		public const byte TEC        = 0x1C;
		public const byte REC        = 0x1D;

		/// <summary>
		/// The two masks use the same SIDH, SIDL, EID8, EID0 layout as the filters, starting at
		/// 0x20 and 0x24.
		/// </summary>
		public const byte RXM0SIDH   = 0x20;
			public const byte RXM0SIDL   = 0x21;
			public const byte RXM0EID8   = 0x22;
			public const byte RXM0EID0   = 0x23;

		public const byte RXM1SIDH   = 0x24;
			public const byte RXM1SIDL   = 0x25;
			public const byte RXM1EID8   = 0x26;
			public const byte RXM1EID0   = 0x27;

		/// <summary>
		/// The configuration registers run in descending address order, so CNF1 is the highest at
		/// 0x2A.
		/// </summary>
		public const byte CNF3       = 0x28;
		public const byte CNF2       = 0x29;
		public const byte CNF1       = 0x2A;

		public const byte CANINTE    = 0x2B;
		public const byte CANINTF    = 0x2C;
		public const byte EFLG       = 0x2D;

		/// <summary>
		/// Transmit buffers start every 0x10 bytes from 0x30; within each, SIDH is at +1, SIDL at
		/// +2, DLC at +5 and the first data byte at +6, e.g. TXB1D0 = 0x40 + 6 = 0x46.
		/// </summary>
		public const byte TXB0CTRL   = 0x30;
			public const byte TXB0SIDH   = 0x31;
			public const byte TXB0SIDL   = 0x32;
			public const byte TXB0DLC    = 0x35;
			public const byte TXB0D0     = 0x36;
		
		public const byte TXB1CTRL   = 0x40;
			public const byte TXB1SIDH   = 0x41;
			public const byte TXB1SIDL   = 0x42;
			public const byte TXB1DLC    = 0x45;
			public const byte TXB1D0     = 0x46;
		
		public const byte TXB2CTRL   = 0x50;
			public const byte TXB2SIDH   = 0x51;
			public const byte TXB2SIDL   = 0x52;
			public const byte TXB2DLC    = 0x55;
			public const byte TXB2D0     = 0x56;
		
		/// <summary>
		/// Receive buffers repeat the transmit offsets from 0x60 and 0x70, e.g. RXB1DLC = 0x70 + 5
		/// = 0x75.
		/// </summary>
		public const byte RXB0CTRL   = 0x60;
			public const byte RXB0SIDH   = 0x61;
			public const byte RXB0SIDL   = 0x62;
			public const byte RXB0DLC    = 0x65;
			public const byte RXB0D0     = 0x66;
		
		public const byte RXB1CTRL   = 0x70;
			public const byte RXB1SIDH   = 0x71;
			public const byte RXB1SIDL   = 0x72;
			public const byte RXB1DLC    = 0x75;
			public const byte RXB1D0     = 0x76;


		//short interrupt read names
		public const byte TX_INT        = 0x1C;		//all three buffers
		/// <summary>
		/// TX01_INT is TX0IF | TX1IF = 0x04 | 0x08 = 0x0C; TX_INT above adds TX2IF 0x10 to reach
		/// 0x1C.
		/// </summary>
		public const byte TX01_INT      = 0x0C;		//buffers 0-1
		/// <summary>
		/// RX_INT is RX0IF | RX1IF = 0x01 | 0x02 = 0x03.
		/// </summary>
		public const byte RX_INT        = 0x03;		//all two buffers
		public const byte NO_INT        = 0x00;		//no interrupts are pending

		public const byte TX01_MASK     = 0x14;
		public const byte TX_MASK       = 0x54;

		//Instruction Set
		public const byte WRITE         = 0x02;
		public const byte READ          = 0x03;
		public const byte BITMOD        = 0x05;
		/// <summary>
		/// Load instructions step by 2 per transmit buffer: 0x40, 0x42, 0x44.
		/// </summary>
		public const byte LOAD_TX0      = 0x40;
		public const byte LOAD_TX1      = 0x42;
		public const byte LOAD_TX2      = 0x44;

		/// <summary>
		/// Each request-to-send code sets one low bit per buffer above 0x80, so RTS_ALL 0x87 equals
		/// RTS_TX0 | RTS_TX1 | RTS_TX2 (0x81 | 0x82 | 0x84).
		/// </summary>
		public const byte RTS_TX0       = 0x81;
		public const byte RTS_TX1       = 0x82;
		public const byte RTS_TX2       = 0x84;
		public const byte RTS_ALL       = 0x87;

		/// <summary>
		/// READ_RX1 is READ_RX0 plus 4.
		/// </summary>
		public const byte READ_RX0      = 0x90;
		public const byte READ_RX1      = 0x94;

		public const byte READ_STATUS   = 0xA0;
		public const byte RX_STATUS     = 0xB0;
		public const byte RESET         = 0xC0;
		
		//MODE SELECT
		public const byte MODE_NORMAL     = 0x00;
		/// <summary>
		/// Mode values occupy the top three bits, so AND a value with MODE_MASK 0xE0 before
		/// comparing it with a mode, e.g. 0x87 &amp; 0xE0 = 0x80 matches MODE_CONFIG.
		/// </summary>
		public const byte MODE_SLEEP      = 0x20;
		public const byte MODE_LOOPBACK   = 0x40;
		public const byte MODE_LISTENONLY = 0x60;
		public const byte MODE_CONFIG     = 0x80;
		public const byte MODE_POWERUP    = 0xE0;
		public const byte MODE_MASK       = 0xE0;
		/// <summary>
		/// ABORT_TX and MODE_ONESHOT lie below the mode bits, so OR-ing them onto a mode leaves the
		/// mode intact, e.g. MODE_NORMAL | MODE_ONESHOT = 0x08.
		/// </summary>
		public const byte ABORT_TX        = 0x10;
		public const byte MODE_ONESHOT    = 0x08;

		//CANCTRL Register Bits
		public const byte CLKOUT_ENABLE   = 0x04;
		/// <summary>
		/// CLKOUT_DISABLE is zero, so OR-ing it adds nothing; the enable bit 0x04 sits above the
		/// prescaler codes, which use the low two bits (0x00–0x03).
		/// </summary>
		public const byte CLKOUT_DISABLE  = 0x00;
		public const byte CLKOUT_PS1      = 0x00;
		public const byte CLKOUT_PS2      = 0x01;
		public const byte CLKOUT_PS4      = 0x02;
		public const byte CLKOUT_PS8      = 0x03;
		
		//CNF1
		public const byte SJW1            = 0x00;
		/// <summary>
		/// SJW values fill the top two bits in steps of 0x40, from SJW1 0x00 to SJW4 0xC0.
		/// </summary>
		public const byte SJW2            = 0x40;
		public const byte SJW3            = 0x80;
		public const byte SJW4            = 0xC0;

		//CNF2
		public const byte BTLMODE         = 0x80;

		//CNF3
		public const byte SAMPLE_1X       = 0x00;
		/// <summary>
		/// SAMPLE_1X and the _DISABLE constants are zero and only name the cleared state; OR-ing
		/// them changes nothing.
		/// </summary>
		public const byte SAMPLE_3X       = 0x40;
		public const byte SOF_ENABLE      = 0x80;
		public const byte SOF_DISABLE     = 0x00;
		public const byte WAKFIL_ENABLE   = 0x40;
		public const byte WAKFIL_DISABLE  = 0x00;

		//CANINT Register Bits
		public const byte RX0IF       = 0x01;
		/// <summary>
		/// Interrupt flags take one bit each from 0x01 to 0x80, so a set of pending flags is their
		/// OR and a single flag is tested with value &amp; flag != 0.
		/// </summary>
		public const byte RX1IF       = 0x02;
		public const byte TX0IF       = 0x04;
		public const byte TX1IF       = 0x08;
		public const byte TX2IF       = 0x10;
		public const byte ERRIF       = 0x20;
		public const byte WAKIF       = 0x40;
		public const byte MERRF       = 0x80;
	}
}
