/*
 * Declares internal contracts for the SNMP and ZIP cores: cipher transforms, event and settings
 * sinks that take positional arguments, status queries, and buffer, stream and connection
 * endpoints. Only shapes are defined here, and most parameters are named just by type and
 * position, so the meaning of each slot comes from implementers and callers. Two callback
 * delegates take and return object, leaving the typing of state to the caller.
 */
using System;
using System.Windows.Forms;

namespace nsoftware.core 
{	
	#region ISnmpCipher
	/// <summary>
	/// Has the same TransformBlock and TransformFinalBlock signatures as ICryptoTransform, plus
	/// BlockSize; being IDisposable, its owner disposes it when finished.
	/// </summary>
	internal interface ISnmpCipher : IDisposable
	{
		int BlockSize { get; }
		/// <summary>
		/// TransformBlock writes into a caller-owned array at outputOffset, while
		/// TransformFinalBlock hands back its result as an array, so only the first needs a
		/// preallocated buffer.
		/// </summary>
		int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
		byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount);
	}
	#endregion

	#region ISnmpEventSink
	/// <summary>
	/// Overloads are told apart only by parameter types and order, so reordering arguments at a
	/// call site can bind a different overload or fail to compile.
	/// </summary>
	internal interface ISnmpEventSink
	{
		void OnEvent(byte[] data, int number1, int number2, string text1, string text2, string text3, string text4, string text5);
		void OnEvent(byte[] data, int number1, string text, int number2);
		void OnEvent(string text, byte[] data, int[] numbers);
		void OnEvent(int number, string text, byte[] data, string[] texts, int[] numbers);
		/// <summary>
		/// This and the next overload differ only by the bool before flags, so adding or dropping
		/// that argument switches overload.
		/// </summary>
		void OnEvent(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool flag, bool[] flags);
		void OnEvent(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, string text4, string text5, int number5);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void OnEvent(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		/// <summary>
		/// The (int, string) shape recurs in the agent and manager sinks and as
		/// ISnmpReceiver.Receive.
		/// </summary>
		void OnEvent(int number, string text);
		void OnEvent(string text, int number, string[] texts);
	}
	#endregion

	#region ISnmpIntegerInput
	internal interface ISnmpIntegerInput
	{
		void Apply(int value);
	}
	#endregion

	#region ISnmpSettingsSink
	/// <summary>
	/// Set overloads are also split by parameter types alone; the two long forms take 12 and 8
	/// arguments.
	/// </summary>
	internal interface ISnmpSettingsSink
	{
		void Set(int number, string text);
		void Set(string text1, string text2);
		void Set(string text1, string text2, int number1, string text3, int number2, string text4, int number3, string text5, string text6, string text7, string text8, string text9);
		void Set(string text1, int number, string text2, string text3, string text4, string text5, string text6, string text7);
	}
	#endregion

	#region SnmpCallback
	/// <summary>
	/// Takes and returns object, so callers cast both the state they pass and the result they read.
	/// </summary>
	internal delegate object SnmpCallback(object state);
	#endregion

	#region ISnmpLengthProvider
	/// <summary>
	/// GetLength returns long, so lengths beyond the int range can be represented.
	/// </summary>
	internal interface ISnmpLengthProvider
	{
		long GetLength();
	}
	#endregion

	#region ISnmpAgentEventSink
	/// <summary>
	/// The three eleven-argument methods share one parameter list, so C# cannot overload them on
	/// one name; they are split into OnEvent, OnSecondEvent and OnThirdEvent.
	/// </summary>
	internal interface ISnmpAgentEventSink
	{
		void OnEvent(string text1, string text2, string text3, string text4, string text5);
		void OnEvent(byte[] data, int number1, string text, int number2);
		void OnEvent(string text, byte[] data, int[] numbers);
		/// <summary>
		/// ISnmpEventSink's (int, string, byte[], string[], int[]) form without the byte array.
		/// </summary>
		void OnEvent(int number, string text, string[] texts, int[] numbers);
		void OnEvent(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void OnSecondEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void OnThirdEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		/// <summary>
		/// Two extra ints after number4 make this thirteen-argument form a distinct OnEvent
		/// overload from the eleven-argument one.
		/// </summary>
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int number5, int number6, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void OnEvent(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		void OnEvent(int number, string text);
		void OnEvent(string text, int number, string[] texts);
	}
	#endregion

	#region ISnmpManagerEventSink
	internal interface ISnmpManagerEventSink
	{
		void OnEvent(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		void OnEvent(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);

		/// <summary>
		/// Same as the overload above minus the trailing flags array, so leaving out flags at a
		/// call site selects this one.
		/// </summary>
		void OnEvent(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4);
		void OnEvent(int number, string text);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void OnEvent(byte[] data, int number1, string text, int number2);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int number5, int number6, string text4);
		void OnEvent(int number1, int number2, string text1, string text2, int number3, string text3, int number4, string text4, int number5);
		void OnEvent(string text, int number, string[] texts);
	}
	#endregion

	#region ISnmpReceiver
	internal interface ISnmpReceiver
	{
		void Receive(byte[] data, string text, int number);
		void Receive(int number, string text);
		void Receive();

	}
	#endregion

	#region ISnmpStatus
	/// <summary>
	/// Same members as IZipStatus, but the two are distinct types, so one class must list both to
	/// serve both cores.
	/// </summary>
	internal interface ISnmpStatus
	{
		string[] GetMessages();
		bool IsAborted();
	}
	#endregion

	#region IZipSeeker
	/// <summary>
	/// origin is a plain int rather than SeekOrigin, so callers pass the numeric code.
	/// </summary>
	internal interface IZipSeeker 
	{    
		void Seek(long offset, int origin);
	}
	#endregion	

	#region IZipDataBuffer
	/// <summary>
	/// Write reads count bytes from the caller's array starting at offset; the length comes back as
	/// long.
	/// </summary>
	internal interface IZipDataBuffer 
	{
		void Write(byte[] buffer, int offset, int count);
		byte[] GetData();
		long GetDataLength();
	}
	#endregion

	#region IZipEntrySink
	/// <summary>
	/// The (int, bool[]) and (int) overloads differ only by the flags array.
	/// </summary>
	internal interface IZipEntrySink
	{
		void Handle(byte[] data, string text, long position, int number);
		void Handle(string[] texts, bool[] flags);
		void Handle(string text1, int number1, int number2, string text2, bool[] flags);
		void Handle(int number, bool[] flags);
		void Handle(int number);
	}
	#endregion

	#region IZipConnection
	/// <summary>
	/// Setters, Attach, Open, Write, Flush and Close are separate calls, and the interface itself
	/// enforces no order among them.
	/// </summary>
	internal interface IZipConnection 
	{
		void SetFirstNumber(int value);
		void SetFirstFlag(bool value);
		void Attach(ZipAttachTarget target);
		void Open();
		void SetSecondFlag(bool value);
		void Write(byte[] buffer, int offset, int count);
		void SetSecondNumber(int value);
		void Close();
		void Flush();
		void SetName(string name);
		void SetPosition(long position);
	}
	#endregion

	#region IZipStreamWriter
	/// <summary>
	/// Same Write signature as IZipDataBuffer, IZipConnection and IZipChannel, though none of them
	/// inherits this interface.
	/// </summary>
	internal interface IZipStreamWriter
	{    
		void Write(byte[] buffer, int offset, int count);
	}
	#endregion

	#region IZipChannel
	internal interface IZipChannel
	{    
		void SetFlag(bool value);
		void Write(byte[] buffer, int offset, int count);
		void SetValue(int value);
		void Begin();
		void End();
		void SetText(string text);
		bool Matches(string text);
		void Reset();
		bool IsDone();
	}
	#endregion
	
	#region IZipStatus
	internal interface IZipStatus
	{   
		string[] GetMessages();
		bool IsAborted();
	}
	#endregion

	#region IZipExtendedEntrySink
	/// <summary>
	/// Adds an (int, string[]) overload to the five inherited Handle forms, so implementers provide
	/// six.
	/// </summary>
	internal interface IZipExtendedEntrySink : IZipEntrySink
	{
		void Handle(int number, string[] texts);
	}
	#endregion

	#region IZipCipher
	/// <summary>
	/// Same transform pair as ISnmpCipher, without BlockSize.
	/// </summary>
	internal interface IZipCipher : IDisposable
	{    
		int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
		byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount);
	}
	#endregion
	

	#region ZipCallback
	/// <summary>
	/// Same object-to-object shape as SnmpCallback, but a separate delegate type, so one cannot be
	/// assigned to the other without wrapping.
	/// </summary>
	internal delegate object ZipCallback(object state);
	#endregion
}
