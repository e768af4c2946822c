/*
	Bootloader.cs
	- allow download into the Minenor of a new firmware,
	
	*/

using System;
using System.Collections.Generic;

using System.IO; // for stream reader

using System.Text;

using Minenor.LibElements;

namespace Minenor.LibCan
{
	public class Bootloader
	{
		public struct StructTheCommand
		{
			public byte AdressLow;
			public byte AdressHigh;
			public byte AdressUpper;

			public byte Reserved; // IF not reserved then it contains the UPPER parameters.
			
			public byte ControlBits;
			public byte Command;
			public byte DataA;
			public byte DataB;

			// true if control Msg has to be sent (in other words this command is real and not initialized)
			public bool MustBeSent;
		}
		
		public struct StructDataHex
		{
			public byte AdressUpper;
			public byte AdressHigh;
			public byte AdressLow;
			public byte[] Data;
		}

		// Input Data
		private MinenorMonitoringGlobals minenorMonitoringGlobals;

		// Data
		public List<StructDataHex> TheListStrucDataHex=new List<StructDataHex>();
		public bool FlagSendFlash =true;
		public bool FlagSendEEprom =true;
		public bool FlagSendConfigBytes =true;


		// Info Output
		// Acces via Request only... , No dll event...
		public UInt32 theNodeId;
		public int TotalLineToSend;
		public int LineToSend;
		public bool IsActive;
		public string InfoString;
		public int State; // step in state machine
		public bool IsFinished;
		public bool UploadSuccess;
		public string filename;

		public Bootloader(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			InfoString="";
			filename="";
			minenorMonitoringGlobals=_minenorMonitoringGlobals;
		}

		public void ConfigBootloader(string textfile, UInt32 nodeId)
		{
			theNodeId=nodeId;
			filename=textfile;
		}

		// cancel du micrologiciel
		public void CancelBootloading()
		{
			if(IsActive)
			{
				IsActive = false;
				InfoString = "ERROR : cancled";
				UploadSuccess = false;
				State = 99;
				IsFinished = true;
			}
		}
		
		// Starts the bootload from a string (the Commande Value_Type)
		public SomeEnum.SetValueCode StartBootloadFromString(string value)
		{
			// If A bootload is in progress, break.
			if(IsActive)return SomeEnum.SetValueCode.COMMAND_CANCELED;
			
			// Splits the string in 2, no more split
			string[] valueSplit=value.Split(',');
			if(valueSplit.Length!=2)return SomeEnum.SetValueCode.BAD_ARGUMENT;
			
			string fileToSend=valueSplit[1];
			int nodeId=0;
			// if the first parameter is F then there is no node Id checking, we send the bootloader whatever the node state.
			if(valueSplit[0]=="F"){
				nodeId=0;
				// Force sending, unchecked 

				if(StartBootload(nodeId,fileToSend) == true)
					return SomeEnum.SetValueCode.COMMAND_EXECUTING;
				return SomeEnum.SetValueCode.COMMAND_ERROR;
			}




			// classic bootloaders command, with the nodeId first
			SomeFunctions.TryParseAndWriteInt(valueSplit[0],ref nodeId,false,0,128);

			// if node does not exist then boot is not allowed
			if(!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey((uint)nodeId))
				return SomeEnum.SetValueCode.BAD_ARGUMENT;

			// if the software we want to send is NOT compatible with the node, no bootloading.
			if(!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[(uint)nodeId].IsCompatibleWithSoftware(fileToSend))
				return SomeEnum.SetValueCode.COMMAND_ERROR;
				
			if(StartBootload(nodeId,fileToSend) == true)
				return SomeEnum.SetValueCode.COMMAND_EXECUTING;
				
			return SomeEnum.SetValueCode.BAD_ARGUMENT;
		}

		public bool StartBootload(int anodeid, string afile)
        {

			ConfigBootloader(afile, (UInt32)anodeid);

			bool readAndDecodeFileOk=DecodeTxtFile(filename);
			
			if(readAndDecodeFileOk==true){
				// File loaded start sending stuff !
				IsActive=true;
				LineToSend=0;
				// Le premier message est "start"
				State = 0;

				minenorMonitoringGlobals.cANOpen.ResetNode(theNodeId);

				return true;
			}
			else{
				return false;
			}
		}

		
		public void ProcessMessage(CANMsg MyMsg)
		{

			// a-elle ete reset ?
			if(State!=0)
			{
				if(State!=99)
				{
					if(MyMsg.id==0x6fb)
					{
						State=0;
						LineToSend=0;
					}
				}
			}

			switch(State)
			{
				default:
					break;

// After 100ms we check if the microcontroleur did reset
// +++ STATE 0
                case 0:
					if((MyMsg.id==0x6fb) && (IsActive==true))
					{
						InfoString="Microcontroleur has started ! Testing if a program is already present ...";
						// A program is there, shall we protect it ?
						StructTheCommand TheCommand=new StructTheCommand();
						TheCommand.AdressLow=0;
						TheCommand.AdressHigh=0;
						TheCommand.AdressUpper=0xf0;
						TheCommand.ControlBits=0x15;
						TheCommand.DataA=0;
						TheCommand.DataB=0;
						TheCommand.Command=0;
						SendMessageControl(TheCommand);
						State=1;
					}
					else
					{
						State++;State--;
					}
					break;

// Test if a program is already loaded
// +++ STATE 1 // check
				case 1:
					if(MyMsg.id==0x6fe)
					{
						GetMessageData();
						State=2;
					}
					else
					{
						State++;State--;
					}
					break;

// Checks if a program is already present
// +++ STATE 2
				case 2:
					if(MyMsg.id==0x6fe)
					{
						if(MyMsg.length==8)
						{
							// A program is already present, reset the protection flag.
							InfoString="Program already present, resetting flag.";

							byte[] data=new byte[]{0xff};
							SendMessageData(data);
						}
						else if(MyMsg.length==0)
						{
							InfoString="Starting Upload ...";
							State=3;

							// reset checksum
							SendResetChescksum();
						}
						else
						{
							State++;State--;
						}
					}
					else
					{
						State++;State--;
					}
					break;

// State 3 == start uploading the .hex file
// +++ STATE 3
				case 3: // SEND Adress
					// Wait for the checksum to be reseted
					if(MyMsg.id==0x6fe){
						InfoString="Checksum resetted";
						
						SendAdress(LineToSend);
						
						State=5;
					} 
					else{State++;State--;}
					break;

// After an adress you can only send data
// +++ State 4
				case 4:
					if(MyMsg.id==0x6fe)
					{
						if(LineToSend==TheListStrucDataHex.Count)
						{
							ProcessEndUpload();
							break;
						}
						else
						{
							SendAdress(LineToSend);
							State=5;
							// do not increment line to send,
							break;
						}
					}
					else
					{
						State++;State--;
					}
					break;


// After adress we send data
// +++ STATE 5 : Send address + 4 bytes + copy xite to bootsect inc pointer
				case 5:
					if(MyMsg.id==0x6fe)
					{
						// check if temporize is needed...
						if(LineToSend==TheListStrucDataHex.Count)
						{
							ProcessEndUpload();
							break;
						}


						SendMessageData(TheListStrucDataHex[LineToSend].Data);
						if(NextAdressFollow(LineToSend))
						{
							State=5;// send another line !
						}
						else
						{
							State=4; // change adress, send adress before data.
						}
						LineToSend++;
					}
					else
					{
						State++;State--;
					}
					break;

// End of Loading state,
// State 6 : checkSum and ask if ProgState byte is 0x0
// +++ STATE 6
				case 6:
					if(MyMsg.id==0x6fe)
					{
						// Ask
						StructTheCommand TheCommand=new StructTheCommand();
						TheCommand.AdressLow=0;
						TheCommand.AdressHigh=0;
						TheCommand.AdressUpper=0xf0;
						TheCommand.ControlBits=0x15;
						TheCommand.Command=0;
						TheCommand.DataA=0;
						TheCommand.DataB=0;
						SendMessageControl(TheCommand);
						
						
						State=7;
						
					}
					else
					{
						State++;State--;
					}
					break;

// Getting the bytes !
// +++ STATE 7
				case 7:
					if(MyMsg.id==0x6fe)
					{
						GetMessageData();
						State=8;
					}
					else
					{
						State++;State--;
					}
					break;

// +++ STATE 8
				case 8:
					if(MyMsg.id==0x6fe)
					{
						if(MyMsg.data[0]==0)
						{
							InfoString="SUCCESS : Program succesfully loaded";
							
							SendResetDevice();
							SendResetDevice();
							
							UploadSuccess=true;
						}
						else{
							SendResetDevice();
							SendResetDevice();
							
							InfoString="ERROR : checksum problem";
							UploadSuccess=false;
						}
						
						State=99;
						IsFinished=true;
						IsActive=false;
					}
					else
					{
						State++;State--;
					}
					break;
			}
		}

		// Read the file
		// if an improper command exist in the file do not start the bootloader.
		private bool DecodeTxtFile(string textfile)
		{
			// Current Strucure in Used
			StructDataHex CurrentStruct=new StructDataHex();

			TheListStrucDataHex=new List<StructDataHex>();
			string line;

			// Read the file and display it line by line.
			StreamReader file;
			if(!MinenorStaticVars.mode_emulator)
				   file = new StreamReader(MinenorStaticVars.FlashPath+"\\user\\firmware\\"+textfile);
			else 	file = new StreamReader("user\\firmware\\"+ textfile);
			
			
			short position=0;
			byte CurrentUpperAdress=0; // a cause du type 04 change la valeur

			
			while((line=file.ReadLine())!=null)
			{
				if(line.StartsWith(":"))
				{
					if(LineIsValid(line)==false){file.Close();return false;}
					
					byte type_of_line=Convert.ToByte(line.Substring(7,2),16);
					if(type_of_line==4)
					{
						CurrentUpperAdress=Convert.ToByte(line.Substring(11,2),16);
					}
					else
					{				
						CurrentStruct.AdressUpper=CurrentUpperAdress;
						position=1;// ignore the ':'
					
						// length of data
						int longueur_data=Convert.ToByte(line.Substring(position,2),16);
						
						if((longueur_data>8)|(longueur_data<=0))
						{
							file.Close();
							return false;
						}
						
						if((longueur_data!=8)&&(CurrentUpperAdress==0))
						{
							file.Close();
							return false;
						}
						
						position+=2; // ignore data length
						
						CurrentStruct.AdressHigh=Convert.ToByte(line.Substring(position,2),16);
						position+=2; // ignore high adress
						CurrentStruct.AdressLow=Convert.ToByte(line.Substring(position,2),16);
						position+=4; // ignore low adress + command
						

						
						CurrentStruct.Data=new byte[longueur_data];
						for(int ii=0;ii<longueur_data;ii++)
						{
							CurrentStruct.Data[ii]=Convert.ToByte(line.Substring(position,2),16);
							position+=2;// data goes 2X
						}
						
						if(MustBeSent(CurrentStruct.AdressUpper))
							TheListStrucDataHex.Add(CurrentStruct);
					}
				}
				else
				{
					file.Close();
					return false;
				}
			}
			file.Close();
			return true;
		}

		
		// Vraifie la validité de la ligne.
		private static bool LineIsValid(string line){
			int Somme=0;
			short checksum;
			int longueur;
			int ii;

			// standard hex file has 9 chars min
			longueur=line.Length;
			for(ii=1;ii<(longueur-2);ii+=2){
				Somme+=Convert.ToByte(line.Substring(ii,2),16);
			}
			checksum=Convert.ToByte(line.Substring(ii,2),16);
			Somme=(256-Somme%256)%256;

			if(Somme==checksum)
				return true;
			return false;
		}

		// Must be sent is basically, (is there a flash here, a data here..)
		private bool MustBeSent(byte AdressUp)
		{
			switch(AdressUp)
			{
				default      : return false;
				case 0x00    : if(FlagSendFlash)return true;
							   else return false;
				case 0xf0    : if(FlagSendEEprom) return true;
							   else return false;
				case 0x30    : if(FlagSendConfigBytes) return true;
							   else return false;
			}
		}
		

		// Send resulting checksum and wait for answer
		private void ProcessEndUpload()
		{
			InfoString="Upload Finished, verifying...";
		
			short checksum=(short)((-1)*CalculateCheckSum());

			byte checksumLow=(byte)((checksum & 0x00FF));
			byte checksumHigh=(byte)((checksum & 0xFF00)>>8);
			
			StructTheCommand MyCommand=new StructTheCommand();

			MyCommand.AdressLow=0;
			MyCommand.AdressHigh=0;
			MyCommand.AdressUpper=0;
			MyCommand.ControlBits=0x15;
			MyCommand.Command=0x3;
			MyCommand.DataA=checksumLow;
			MyCommand.DataB=checksumHigh;
			
			SendMessageControl(MyCommand);
			
			State=6;
		}

		// Command for the bootloader, send a given number of data.
		private void SendMessageData(byte[] data)
		{
			minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0x6fd, (byte)data.Length , data);
		}

		private void GetMessageData()
		{
			minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0x6ff, (byte)0, null);
		}

		// Reset checksum
		private void SendResetChescksum()
		{
			StructTheCommand TheCommand=new StructTheCommand();
			TheCommand.AdressLow=0;
			TheCommand.AdressHigh=0;
			TheCommand.AdressUpper=0;
			TheCommand.ControlBits=0x15;
			TheCommand.Command=2;
			TheCommand.DataA=0;
			TheCommand.DataB=0;
			SendMessageControl(TheCommand);
		}

		// Reset device
		private void SendResetDevice()
		{
			StructTheCommand TheCommand=new StructTheCommand();
			TheCommand.AdressLow=0;
			TheCommand.AdressHigh=0;
			TheCommand.AdressUpper=0;
			TheCommand.ControlBits=0x15;
			TheCommand.Command=1;
			TheCommand.DataA=0;
			TheCommand.DataB=0;
			SendMessageControl(TheCommand);
		}
		
		
		// Performs sending of TheCommand
		private void SendMessageControl(StructTheCommand TheCommand)
		{
			byte[] TheDataFrame=new byte[8];
			TheDataFrame[0]=TheCommand.AdressLow;
			TheDataFrame[1]=TheCommand.AdressHigh;
			TheDataFrame[2]=TheCommand.AdressUpper;
			TheDataFrame[3]=0x00;
			TheDataFrame[4]=TheCommand.ControlBits;
			TheDataFrame[5]=TheCommand.Command;
			TheDataFrame[6]=TheCommand.DataA;
			TheDataFrame[7]=TheCommand.DataB;

			minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0x6fc, (byte)8 , TheDataFrame);
		}

		// Calculate the actual CheckSum in Memory
		private short CalculateCheckSum()
		{
			short CheckSum=0;
			{
				short SumOfline;
				for(int ii=0;ii<TheListStrucDataHex.Count;ii++)
				{
					SumOfline=0;
					for(int jj=0;jj<TheListStrucDataHex[ii].Data.Length;jj++)
					{
						SumOfline+=TheListStrucDataHex[ii].Data[jj];
					}
					CheckSum=(short)(CheckSum+SumOfline);
				}
			}
			
			return CheckSum;
		}
		
		
		// Performs sending of an adress, taking into account last adress in memory
		// and a possible checksum change
		private bool SendAdress(int num)
		{
			// identification de la commande a emettre.
			StructTheCommand TheCommand=new StructTheCommand();
			TheCommand.AdressUpper=TheListStrucDataHex[num].AdressUpper;
			TheCommand.AdressHigh=TheListStrucDataHex[num].AdressHigh;
			TheCommand.AdressLow=TheListStrucDataHex[num].AdressLow;
			
			// 0x00 = flash
			// 0xf0 = EEPROM
			if(TheListStrucDataHex[num].AdressUpper!=0x30)
			{
				TheCommand.ControlBits=0x1D;
			}
			else
			{
				TheCommand.ControlBits=0x15;
			}
			SendMessageControl(TheCommand);
			return true;
		}


		// Next adress cannot change when Data is being uploaded into the uC
		// moreover it cannot go back, test this to gain time while uploading.
		// return "true" if the adress does not change
		private bool NextAdressFollow(int line)
		{
			// no next,
			if((TheListStrucDataHex.Count-1)==line){
				return true;// well that is bad....
			}
			
			int thisValue=(TheListStrucDataHex[line].AdressUpper*65536)+(TheListStrucDataHex[line].AdressHigh*256)+(TheListStrucDataHex[line].AdressLow);
			int  nextValue=(TheListStrucDataHex[line+1].AdressUpper*65536)+(TheListStrucDataHex[line+1].AdressHigh*256)+(TheListStrucDataHex[line+1].AdressLow);
			if(nextValue==(thisValue+8))
				return true;
			return false;
		}
		
		
		

		
		// Gets bootloader Info for Web
		public StringBuilder GetHTMLBootloaderInfo(bool javascript)
		{
			StringBuilder TheStr=new StringBuilder("<table class=\"centered-table\">");
			TheStr.Append("<tr>");
			TheStr.Append("<th class=\"cell_left\">Bootloader Actif</th>");
			TheStr.Append("<th class=\"cell_left\">" + IsActive.ToString() + "</th>");
			TheStr.Append("</tr>");
			TheStr.Append("<tr>");
			TheStr.Append("<th class=\"cell_left\">Node</th>");
			TheStr.Append("<th class=\"cell_left\">" + theNodeId.ToString() + "</th>");
			TheStr.Append("</tr>");
			TheStr.Append("<tr>");
			TheStr.Append("<th class=\"cell_left\">Line Sent /Total Line </th>");
			TheStr.Append("<th class=\"cell_left\">" + LineToSend.ToString() + "/" + TheListStrucDataHex.Count.ToString() + "</th>");
			TheStr.Append("</tr>");
			TheStr.Append("<tr>");
			TheStr.Append("<th class=\"cell_left\">File Name</th>");
			TheStr.Append("<th class=\"cell_left\">" + filename + "</th>");
			TheStr.Append("</tr>");
			TheStr.Append("<tr>");
			TheStr.Append("<th class=\"cell_left\">State</th>");
			TheStr.Append("<th class=\"cell_left\">" + State.ToString() + "</th>");
			TheStr.Append("</tr>");
			TheStr.Append("</table>");
			TheStr.Append("<br/>");
			
			
			// Info des firmware dispos
			try{
				
				string FileSearchPath;
				
				FileSearchPath=MinenorStaticVars.FlashPath+"\\user\\firmware"+"\\";
				
				if(MinenorStaticVars.mode_emulator)
					FileSearchPath="user\\firmware";
				
				
				string[] TheFile=null;
				if(Directory.Exists(FileSearchPath))
					TheFile=Directory.GetFiles(FileSearchPath);
				
				TheStr.Append("<table class=\"centered-table\">");
				TheStr.Append("<tr>");
				TheStr.Append("<th class=\"line_name\">Node ID</th>");
				TheStr.Append("<th class=\"line_name\">Actual SW 12NC</th>");
				TheStr.Append("<th class=\"line_name\">Available Upgrade File</th>");
				TheStr.Append("</tr>");
				
				int nn;
				bool flagaffiche;
				
				if(TheFile!=null){
					for(int ii=0;ii<TheFile.Length;ii++){
						if(!MinenorStaticVars.mode_emulator)
							TheFile[ii]=TheFile[ii].Substring(((MinenorStaticVars.FlashPath+"\\user\\firmware\\").Length));
					}
				}
				
				
				// for all nodes
				lock(minenorMonitoringGlobals.cANOpen.DicoCanOpenNode)
				{
					foreach(uint theIdNb in minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Keys)
					{
						flagaffiche=false;
						// for all possible software ugrades
						if(TheFile!=null){
							
							for(nn=0;nn<TheFile.Length;nn++){
								if(minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[theIdNb].IsCompatibleWithSoftware(TheFile[nn])){
									if(flagaffiche==false){
										flagaffiche=true;
										TheStr.Append("<tr>");
										TheStr.Append("<th class=\"cell_left\">" + theIdNb.ToString() + "</th>");
										TheStr.Append("<th class=\"cell_left\">" + minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[theIdNb].SW_Info + "</th>");

										TheStr.Append("<th class=\"cell_left\">");
									}
									
									TheStr.Append(TheFile[nn]+"  ");
									
									if(javascript){
										TheStr.Append(LibWeb.HTML_Generator.HtmlButton("Execute","ModifyValue('"+minenorMonitoringGlobals.site.GetAbolutePath()+"/control_table/control/91','"+theIdNb.ToString()+","+TheFile[nn]+"')"));
									}else{
										TheStr.Append("<form action=\"SetValue.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
										// Hidden Variables
										TheStr.Append("<input type=\"hidden\" name=\"path\" value=\""+minenorMonitoringGlobals.site.GetAbolutePath()+"/control_table/control/91\"/>");
										TheStr.Append("<input type=\"hidden\" name=\"value\" value=\""+theIdNb.ToString()+","+TheFile[nn]+"\"/>");
										TheStr.Append("<input type=\"submit\" value=\"Execute\"/>");
										// End of Hidden Variables
										TheStr.Append("</div></form>");
									}
									TheStr.Append("<br/>");
								}
							}
						}
						if(flagaffiche==true)
						{
							TheStr.Append("</th>");
							TheStr.Append("</tr>");
						}
					}
				}
				TheStr.Append("</table>");
				
				TheStr.Append("<br/>");
				
				
				// OS Bootloader Upgrade
				
				TheStr.Append("<table class=\"centered-table\">");
				TheStr.Append("<tr>");
				TheStr.Append("<th class=\"line_name\">Update Type</th>");
				TheStr.Append("<th class=\"line_name\">Related File</th>");
				TheStr.Append("</tr>");
				
				for(nn=0;nn<TheFile.Length;nn++)
				{
					if(
						TheFile[nn].ToUpper().StartsWith("MINENOR_OS")
						||
						(
						(TheFile[nn].ToUpper().StartsWith("MINENOR_EBOOT")) && (TheFile[nn].EndsWith(".bin")))
						)
					{
					TheStr.Append("<tr>");
					if(TheFile[nn].ToUpper().StartsWith("MINENOR_OS"))TheStr.Append("<th class=\"cell_left\">"+"Comp@s Operating System"+"</th>");
					else TheStr.Append("<th class=\"cell_left\">"+"Comp@s Bootloader"+"</th>");
					
					TheStr.Append("<th class=\"cell_left\">");
					TheStr.Append(TheFile[nn]+"  ");
					
					if(javascript){
						TheStr.Append(LibWeb.HTML_Generator.HtmlButton("Execute","ModifyValue('"+minenorMonitoringGlobals.site.GetAbolutePath()+"/control_table/control/103','"+TheFile[nn]+"')"));
					}else{
						TheStr.Append("<form action=\"SetValue.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
						// Hidden Variables
						TheStr.Append("<input type=\"hidden\" name=\"path\" value=\""+minenorMonitoringGlobals.site.GetAbolutePath()+"/control_table/control/103\"/>");
						TheStr.Append("<input type=\"hidden\" name=\"value\" value=\""+TheFile[nn]+"\"/>");
						TheStr.Append("<input type=\"submit\" value=\"Execute\"/>");
						// End of Hidden Variables
						TheStr.Append("</div></form>");
					}
					TheStr.Append("<br/>");
					
					}
					
				}
				TheStr.Append("</table>");
				TheStr.Append("<br/>");
			}

			catch(Exception e){
				minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
				TheStr.Append("Error, No file");
			}
			
			LibWeb.HTML_Generator.IncludeInHtml_Block(ref TheStr, "Possible Firmware Upgrade", 1, "firm_update");
			
			return TheStr;
		}

	} // end class
}// end namespace
