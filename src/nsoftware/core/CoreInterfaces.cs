using System;
using System.Windows.Forms;

namespace nsoftware.core 
{	
	#region ISnmpCipher
	internal interface ISnmpCipher : IDisposable
	{
		int BlockSize { get; }
		int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
		byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount);
	}
	#endregion

	#region ISnmpEventSink
	internal interface ipn80ae
	{
		void c(byte[] data, int number1, int number2, string text1, string text2, string text3, string text4, string text5);
		void c(byte[] data, int number1, string text, int number2);
		void c(string text, byte[] data, int[] numbers);
		void c(int number, string text, byte[] data, string[] texts, int[] numbers);
		void c(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool flag, bool[] flags);
		void c(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);
		void c(int number1, int number2, string text1, string text2, int number3, string text3, int number4, string text4, string text5, int number5);
		void c(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void c(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		void c(int number, string text);
		void c(string text, int number, string[] texts);
	}
	#endregion

	#region ISnmpIntegerInput
	internal interface ISnmpIntegerInput
	{
		void Apply(int value);
	}
	#endregion

	#region ISnmpSettingsSink
	internal interface ipn80ah
	{
		void a(int number, string text);
		void a(string text1, string text2);
		void a(string text1, string text2, int number1, string text3, int number2, string text4, int number3, string text5, string text6, string text7, string text8, string text9);
		void a(string text1, int number, string text2, string text3, string text4, string text5, string text6, string text7);
	}
	#endregion

	#region SnmpCallback
	internal delegate object SnmpCallback(object state);
	#endregion

	#region ISnmpLengthProvider
	internal interface ISnmpLengthProvider
	{
		long GetLength();
	}
	#endregion

	#region ISnmpAgentEventSink
	internal interface ipn80m
	{
		void e(string text1, string text2, string text3, string text4, string text5);
		void e(byte[] data, int number1, string text, int number2);
		void e(string text, byte[] data, int[] numbers);
		void e(int number, string text, string[] texts, int[] numbers);
		void e(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);
		void e(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void g(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void f(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void e(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int number5, int number6, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void e(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		void e(int number, string text);
		void e(string text, int number, string[] texts);
	}
	#endregion

	#region ISnmpManagerEventSink
	internal interface ipn80e
	{
		void m(byte[] data, string text1, int number1, int number2, string text2, bool[] flags);
		void m(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4, bool[] flags);

		void m(byte[] data, int number1, int number2, string text1, int number3, string text2, int number4);
		void m(int number, string text);
		void m(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int[] numbers1, int[] numbers2, string text4, bool[] flags);
		void m(byte[] data, int number1, string text, int number2);
		void m(int number1, int number2, string text1, string text2, int number3, string text3, int number4, int number5, int number6, string text4);
		void m(int number1, int number2, string text1, string text2, int number3, string text3, int number4, string text4, int number5);
		void m(string text, int number, string[] texts);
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
	internal interface ISnmpStatus
	{
		string[] GetMessages();
		bool IsAborted();
	}
	#endregion

	#region IZipSeeker
	internal interface IZipSeeker 
	{    
		void Seek(long offset, int origin);
	}
	#endregion	

	#region IZipDataBuffer
	internal interface IZipDataBuffer 
	{
		void Write(byte[] buffer, int offset, int count);
		byte[] GetData();
		long GetDataLength();
	}
	#endregion

	#region IZipEntrySink
	internal interface ipz80ap
	{
		void q(byte[] data, string text, long position, int number);
		void r(string[] texts, bool[] flags);
		void s(string text1, int number1, int number2, string text2, bool[] flags);
		void t(int number, bool[] flags);
		void u(int number);
	}
	#endregion

	#region IZipConnection
	internal interface IZipConnection 
	{
		void SetFirstNumber(int value);
		void SetFirstFlag(bool value);
		void Attach(ipz80cg target);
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
	internal interface ipz80bu : ipz80ap
	{
		void k(int number, string[] texts);
	}
	#endregion

	#region IZipCipher
	internal interface IZipCipher : IDisposable
	{    
		int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
		byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount);
	}
	#endregion
	

	#region ZipCallback
	internal delegate object ZipCallback(object state);
	#endregion
}
