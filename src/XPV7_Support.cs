/*
 * Drives an XPV7 interface unit over a USB link as a timer-paced chain of command and reply steps,
 * and parses the unit's comma-separated replies into shared static fields. XPV7 opens the port,
 * records the step in Read_Function, sends a short command and arms the main form's USB_Read_Delay
 * timer through WaitFor_mS. ServiceUSBReadDelay then stops that timer, reads the reply into
 * ReadBlock, closes the port and branches on Read_Function, often starting the next step. A
 * hardware reset runs ForceHardwareReset, ForceResetLow, ForceResetHigh and ResetComplete, which
 * requests system information and then calibration information. The parsers consume ReadBlock one
 * comma-terminated field at a time, so the order of the fields matters, and StartDataFlow and
 * StopDataFlow switch streaming with a separate USB_Read_Period timer.
 */
#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility.VB6;

namespace PacerPerformanceSystem
{
	/// <summary>
	/// All fields are static, so every caller shares one set of device state, one reply buffer and
	/// one step code.
	/// </summary>
	internal static class XPV7_Support
	{
		public const short MaxOption = 10;

		/// <summary>
		/// Returns the milliseconds since Windows started as a 32-bit count that wraps; held as a
		/// signed int, it turns negative after about 24.8 days.
		/// </summary>
		[DllImport("winmm", EntryPoint = "timeGetTime", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int timeGetTime();
		
		public const short Count_For_Read_Fault = 200;
		/// <summary>
		/// XPV7 acts on the step codes 10, 20, 30, 220, 221, 251, 252 and 255, and
		/// ServiceUSBReadDelay acts on the value left in Read_Function. After 30, 220 and 221, the
		/// reply is only read into ReadBlock and no further step follows.
		/// </summary>
		public const short NullFunction = 0;
		public const short ReadSystemInfo = 10;
		public const short ReadCalInfo = 20;
		public const short IsXPV7Awake = 25;
		public const short TachoReset = 30;
		public const short SendBrakeControl = 40;
		public const short SendAveraging = 41;
		public const short GetOneSample = 42;
		public const short SetZero = 150;
		public const short SetSpan = 151;
		public const short EEPROMWrite = 180;
		public const short ForceBurnOutTest = 220;
		public const short BurnOutOn = 221;
		public const short ResetComplete = 250;
		public const short ForceSoftwareReset = 251;
		public const short ForceResetHold = 252;
		public const short ForceResetHigh = 253;
		public const short ForceResetLow = 254;
		public const short ForceHardwareReset = 255;
		
		/// <summary>
		/// Gives the Atod arrays indexes 0 to 5. XPV7_Cal_Data fills indexes 0 to 4, and
		/// XPV7ParameterInitialisation sets indexes 1 to 5.
		/// </summary>
		public const short Channels = 5;
		public const int Display_Index = 6;
		public const short Platform_Channels = 4;
		public const bool Verify_status_XPV7 = true;
		public const bool Factory_Config_XPV7 = false;
		public const bool User_Config_XPV7 = true;
		public const bool User_Operate_XPV7 = true;
		public const short SYSTEM_RESET = 1;
		public const short SYSTEM_TEST = 2;
		public const short CAL_STATUS = 11;
		public const short ERASE_EEPROM = 21;
		public const short SAVE_CAL = 22;
		public const short SAVE_INFO = 23;
		public const short COPYR = 31;
		/// <summary>
		/// Each channel array holds ArraySize + 1 = 30101 elements, so indexes 0 to ArraySize are
		/// valid.
		/// </summary>
		public const short ArraySize = 30100;
		
		public static int[] Channel1 = new int[ArraySize + 1];
		public static int[] Channel2 = new int[ArraySize + 1];
		public static int[] Channel3 = new int[ArraySize + 1];
		public static int[] Channel4 = new int[ArraySize + 1];
		public static int[] Channel5 = new int[ArraySize + 1];
		public static int[] Channel6 = new int[ArraySize + 1];
		public static string HeadingMsg;
		public static int Data_Write_Count_XPV7 = 0;
		public static int OPMode_in_XPV7 = 0;
		public static int DAMode_in_XPV7 = 0;
		public static int ExtMode_in_XPV7 = 0;
		public static int Sys_fault_in_XPV7 = 0;
		/// <summary>
		/// FixedLengthString values are padded with spaces or cut to their length, which is why the
		/// parsers and comparisons trim them. InfoStatus keeps at most 16 characters of the status
		/// field.
		/// </summary>
		public static FixedLengthString InfoStatus = new FixedLengthString(16);
		public static FixedLengthString LatestSerialNumber = new FixedLengthString(5);
		public static FixedLengthString Calibration_Date = new FixedLengthString(12);
		public static FixedLengthString Calibration_Status = new FixedLengthString(17);
		public static FixedLengthString Copyright = new FixedLengthString(64);
		public static FixedLengthString TradeMark = new FixedLengthString(20);
		public static FixedLengthString ModelNumber = new FixedLengthString(20);
		public static FixedLengthString VersionNumber = new FixedLengthString(20);
		public static FixedLengthString SerialNumber = new FixedLengthString(20);
		public static short[] Atod_Offset = new short[Channels + 1];
		public static short[] Atod_Gain = new short[Channels + 1];
		/// <summary>
		/// Atod_Sample_Rate[0] and Atod_Average[0] hold the single rate and averaging values from
		/// the calibration reply. The SendAveraging step divides by Atod_Sample_Rate[0].
		/// </summary>
		public static short[] Atod_Sample_Rate = new short[Channels + 1];
		public static short[] Atod_Average = new short[Channels + 1];
		public static string[] SpanSetting = new string[7];
		public static short[] Scaling = new short[Channels + 1];
		public static FixedLengthString Scheduled = new FixedLengthString(8);
		public static FixedLengthString PCB_Options = new FixedLengthString(20);
		
		/// <summary>
		/// Holds the latest reply. The parsers consume it from the front by replacing it with the
		/// text after each comma, and replies longer than 4096 characters are cut.
		/// </summary>
		public static FixedLengthString ReadBlock = new FixedLengthString(4096);
		public static short DataType;
		public static bool Run_flag = false;
		public static short Vert_LC_Channels = 0;
		public static short Tacho_Position = 0;
		public static short FSR_Rescale = 0;
		public static bool Calibration_flag = false;
		public static int BrakeData = 0;
		public static bool Info_flag = false;
		/// <summary>
		/// The step that ServiceUSBReadDelay performs next. XPV7 sets it, and ServiceUSBReadDelay
		/// sets it itself to chain the reset stages.
		/// </summary>
		public static short Read_Function = 0;
		public static short sptr = 0;
		public static bool Read_PCB_Info = false;
		public static int AveragingData = 0;
		/// <summary>
		/// Set by the IsXPV7Awake step: true only when the reply's first field matched.
		/// </summary>
		public static bool AutoCheckOfXPV7 = false;
		public static int showindex = 0;
		
		/// <summary>
		/// Opens and purges the port, then records the step before sending, so ServiceUSBReadDelay
		/// knows how to treat the reply. A code without a case here, such as 40 or 150, still opens
		/// the port and sets Read_Function, but sends nothing and arms no timer.
		/// </summary>
		public static void XPV7(ref short Function_Type)
		{
			string Command_Str;
			short Delay_mS;
			
			PacerPerformanceSystem.USBModule.Open_USB_Port();
			Read_Function = Function_Type;
			ReadBlock.Value = "";
			PacerPerformanceSystem.USBModule.USB_Purge();
			switch(Function_Type)
			{
				// Also clears GotXPV7SystemInfo, which becomes true only when XPV7Information
				// accepts the reply. The 600 mS is the time allowed for the reply before
				// ServiceUSBReadDelay reads it.
				case ReadSystemInfo:  // System Information 
					Read_PCB_Info = true;
					GotXPV7SystemInfo = false; 
					Command_Str = "VO\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					Delay_mS = 600;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				case ReadCalInfo:  // Calibration Information 
					// GotXPV7CalInfo stays false until XPV7_Cal_Data has read every field.
					GotXPV7CalInfo = false;
					Command_Str = "VH\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					Delay_mS = 600;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				case TachoReset:  // TACHO RESET
					Command_Str = "TR\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					Delay_mS = 50;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				case ForceBurnOutTest:  // Force Burnout Test 
					Command_Str = "LA\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					Delay_mS = 500;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				case BurnOutOn:  // Force Burnout On 
					Command_Str = "LB\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					Delay_mS = 50;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				// First stage of the hardware reset: it clears XPV7Found and holds the reset line
				// high for 200 mS. ServiceUSBReadDelay then drives the line low for 10 mS and high
				// for 10 mS, and waits 500 mS before ResetComplete.
				case ForceHardwareReset:  // Remove Reset Condition 
					XPV7Found = false;
					PacerPerformanceSystem.USBModule.USB_Reset_Line_High();
					Delay_mS = 200;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				// Sends no command; it only waits 50 mS so that the ForceSoftwareReset branch of
				// ServiceUSBReadDelay runs.
				case ForceSoftwareReset:  // Force Software Reset 
					Delay_mS = 50;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
				// Takes the reset line low. After 200 mS, ServiceUSBReadDelay keeps this step code
				// and arms no timer, so the line stays low.
				case ForceResetHold:  // Reset Condition HOLD 
					Read_Function = XPV7_Support.ForceResetHold;
					PacerPerformanceSystem.USBModule.USB_Reset_Line_Low();
					Delay_mS = 200;
					XPV7_Support.WaitFor_mS(ref Delay_mS);
					break;
			} // end select
		} // end of function XPV7
		
		/// <summary>
		/// Only arms the main form's USB_Read_Delay timer and returns at once. The follow-up work
		/// is done by ServiceUSBReadDelay, which stops this timer, not by the caller. Delay is a
		/// short, so the longest wait is 32767 mS.
		/// </summary>
		public static void WaitFor_mS(ref short Delay)
		{
			// Parameter Measured in mS. Values below 1 mS keep the previous interval.
			
			if(Delay >= 1)
				PacerPerformanceSystem.MainForm.DefInstance.USB_Read_Delay.Interval = Delay;
			PacerPerformanceSystem.MainForm.DefInstance.USB_Read_Delay.Enabled = true;
		} //end of function WaitFor_mS
		
		
		/// <summary>
		/// Stops the timer first so that it does not fire again while this step runs, reads
		/// whatever has arrived, closes the port, then acts on Read_Function. Steps that continue
		/// call XPV7 or WaitFor_mS, which re-enables the timer. Steps without a branch, and
		/// ForceResetHold, leave the timer stopped.
		/// </summary>
		public static void ServiceUSBReadDelay()
		{
			string Temp_Str = "";
			short Function_Code = 0;
			bool Status_Flag = false;
			
			// Stop Timer
			PacerPerformanceSystem.MainForm.DefInstance.USB_Read_Delay.Enabled = false;
			
			// Read Data
			ReadBlock.Value = PacerPerformanceSystem.USBModule.USB_read();
			
			// Close Port
			PacerPerformanceSystem.USBModule.Close_USB_Port();
			
			// Response to Read Call - Yes or No
			
			switch(Read_Function)
			{
				// The status is the first comma-terminated field of the reply. A blank status
				// sends VO again, so the request repeats while replies come back blank. Otherwise
				// the calibration request is sent whether or not XPV7Information accepted the
				// status, and the title and demo flag follow XPV7Found as XPV7Information left it.
				case ReadSystemInfo:  // 10 SERIAL_NUMBER INFO 
					Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
					PacerPerformanceSystem.XPV7_Support.InfoStatus.Value = PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str);
					if(Strings.Trim(PacerPerformanceSystem.XPV7_Support.InfoStatus.Value) != "")
					{
						Temp_Str = PacerPerformanceSystem.XPV7_Support.InfoStatus.Value;
						PacerPerformanceSystem.XPV7_Support.XPV7Information(ref Temp_Str);
						Function_Code = ReadCalInfo;
						PacerPerformanceSystem.XPV7_Support.XPV7(ref Function_Code);
						Status_Flag = XPV7_Support.XPV7Found;
						PacerPerformanceSystem.XPV7_Support.ShowXPV7Status(ref Status_Flag);
					}
					else
					{
						Function_Code = ReadSystemInfo;
						PacerPerformanceSystem.XPV7_Support.XPV7(ref Function_Code);
					}
					break;
				case ReadCalInfo:  // 20 CAL INFO 
					PacerPerformanceSystem.XPV7_Support.XPV7_Cal_Data();
					break;
				// Any first field other than XPV7 AWAKE marks the unit absent, switches to
				// demonstration mode and starts a software reset. A match strips that field and
				// leaves the rest of the reply in ReadBlock.
				case IsXPV7Awake:  // 25 IS XPV7 AWAKE? 
					Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
					if(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str) != "XPV7 AWAKE")
					{
						PacerPerformanceSystem.XPV7_Support.AutoCheckOfXPV7 = false;
						Status_Flag = XPV7_Support.AutoCheckOfXPV7;
						PacerPerformanceSystem.XPV7_Support.ShowXPV7Status(ref Status_Flag);
						Function_Code = ForceSoftwareReset;
						PacerPerformanceSystem.XPV7_Support.XPV7(ref Function_Code);
					}
					else
					{
						Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
						PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = PacerPerformanceSystem.XPV7_Support.String_After_Comma(ref Temp_Str);
						PacerPerformanceSystem.XPV7_Support.AutoCheckOfXPV7 = true;
						Status_Flag = XPV7_Support.AutoCheckOfXPV7;
						PacerPerformanceSystem.XPV7_Support.ShowXPV7Status(ref Status_Flag);
					}
					break;
				case ResetComplete:  // 250 Return from Software Reset 
					Function_Code = ReadSystemInfo;
					PacerPerformanceSystem.XPV7_Support.XPV7(ref Function_Code);
					// ResetComplete sends ReadSystemInfo, which already arms a 600 mS wait; a
					// Delay of 0 keeps that wait for the reply.
					Function_Code = 0;
					PacerPerformanceSystem.XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				// Only keeps the step code. No timer is armed, so nothing further happens until
				// another call.
				case ForceResetHold:  // Stretch Return from Software Reset 
					PacerPerformanceSystem.XPV7_Support.Read_Function = ForceResetHold;
					break;
				// Read_Function is set before the timer is armed, so the next tick takes the
				// ForceResetLow branch.
				case ForceHardwareReset:  // Remove Reset Condition 
					PacerPerformanceSystem.XPV7_Support.Read_Function = ForceResetLow;
					PacerPerformanceSystem.USBModule.USB_Reset_Line_Low();
					Function_Code = 10;
					XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				case ForceResetLow:  // Force Software Reset 
					PacerPerformanceSystem.XPV7_Support.Read_Function = ForceResetHigh;
					PacerPerformanceSystem.USBModule.USB_Reset_Line_High();
					Function_Code = 10;
					XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				case ForceResetHigh:  // Allow 500+ mS for Boot 
					PacerPerformanceSystem.XPV7_Support.Read_Function = ResetComplete;
					Function_Code = 500;
					XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				// The port was closed above, so this step reopens and purges it, then waits 50 mS
				// for ResetComplete, which requests system information.
				case ForceSoftwareReset:  // Force Software Reset 
					PacerPerformanceSystem.USBModule.Open_USB_Port();
					PacerPerformanceSystem.USBModule.USB_Purge();
					PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = "";
					PacerPerformanceSystem.XPV7_Support.Read_Function = ResetComplete;
					Function_Code = 50;
					PacerPerformanceSystem.XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				// Reached when Read_Function is SendAveraging, for which XPV7 has no case. The
				// port was closed above, so it is reopened before B is sent. GetOneSample has no
				// branch here, so the next tick only reads the reply into ReadBlock and closes the
				// port.
				case SendAveraging:  // SendAveraging 
					PacerPerformanceSystem.USBModule.Open_USB_Port();
					PacerPerformanceSystem.XPV7_Support.Read_Function = GetOneSample;
					Temp_Str = "B\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Temp_Str);
					// The wait scales with the averaging setting: the time the averaged samples
					// take, plus 50 mS. Example: AveragingData 150 and sample rate 100 give
					// 150*1000/100+50 = 1550 mS. A sample rate of zero throws
					// DivideByZeroException, and a result above 32767 throws OverflowException.
					Function_Code = checked((short)(PacerPerformanceSystem.XPV7_Support.AveragingData * 1000 / PacerPerformanceSystem.XPV7_Support.Atod_Sample_Rate[0] + 50));
					PacerPerformanceSystem.XPV7_Support.WaitFor_mS(ref Function_Code);
					break;
				// A reply to an EEPROM write starts the full hardware reset sequence through XPV7.
				case EEPROMWrite:  // EEPROM Write back when arrives 
					Function_Code = ForceHardwareReset;
					PacerPerformanceSystem.XPV7_Support.XPV7(ref Function_Code);
					break;
			} // end select
		}
		
		/// <summary>
		/// Works on 1-based positions, and a comma in the first position is skipped, so ",5,6"
		/// gives ",5". Spaces just before the comma are kept, so "12 , 34" gives "12 ". A last
		/// field with no comma after it gives "", so every field to be read must be followed by a
		/// comma.
		/// </summary>
		public static string String_To_Comma(ref string Input_str)
		{
			string result = default(string);
			// Returns the trimmed text before the first comma that is not
			// the first character.
			
			int I = 0;
			int Str_Length = 0;
			
			// Input_str is passed by ref, so the caller's variable is also left trimmed.
			Input_str = Strings.Trim(Input_str);
			Str_Length = Strings.Len(Input_str);
			
			if(Str_Length == 0)
			{
				result = "";
				return result;
			}
			
			for(I = 1; I <= Str_Length; I+=1)
			{
				if(Strings.Mid(Input_str, I, 1) == ",")
				{
					if(I != 1)
					{
						result = Strings.Mid(Input_str, 1, I - 1);
						return result;
					}
				}
			}
			result = "";
			return result;
		}
		
		/// <summary>
		/// The input is not trimmed here, so a leading space moves a comma off position 1; callers
		/// trim first. Example: in "12, 34,56" the comma is at position 3, and Right takes 9-3=6
		/// characters, " 34,56", which gives "34,56". A trailing comma, or no usable comma, gives
		/// "".
		/// </summary>
		public static string String_After_Comma(ref string Input_str)
		{
			string result = default(string);
			// Returns the text after the first comma that is not the first
			// character, without leading spaces.
			
			int I = 0;
			int Str_Length = 0;
			
			Str_Length = Strings.Len(Input_str);
			if(Str_Length == 0)
			{
				result = "";
				return result;
			}
			
			for(I = 1; I <= Str_Length; I+=1)
			{
				// Math.Min keeps the length at 1 inside the loop, so this reads the I-th
				// character, as Mid does.
				if(Input_str.Substring(I-1, Math.Min(1, Input_str.Length-(I-1))) == ",")
				{
					if(I != 1)
					{
						result = Strings.LTrim(Strings.Right(Input_str, Str_Length - I));
						return result;
					}
				}
			}
			result = "";
			return result;
		}
		
		/// <summary>
		/// Used by GetVersion for the part before a full stop: "2.4.1" gives "2", and "4" with no
		/// full stop after it gives "".
		/// </summary>
		public static string String_To_Full_Stop(ref string Input_str)
		{
			string result = default(string);
			// Returns the trimmed text before the first full stop that is not
			// the first character.
			
			int I = 0;
			int Str_Length = 0;
			
			Input_str = Strings.Trim(Input_str);
			Str_Length = Strings.Len(Input_str);
			
			if(Str_Length == 0)
			{
				result = "";
				return result;
			}
			
			for(I = 1; I <= Str_Length; I+=1)
			{
				if(Input_str.Substring(I-1, Math.Min(1, Input_str.Length-(I-1))) == ".")
				{
					if(I != 1)
					{
						result = Strings.Mid(Input_str, 1, I - 1);
						return result;
					}
				}
			}
			result = "";
			return result;
		}
		
		/// <summary>
		/// Example: in "2.4.1" the full stop is at position 2, and Right takes 5-2=3 characters,
		/// which gives "4.1".
		/// </summary>
		public static string String_After_Full_Stop(ref string Input_str)
		{
			string result = default(string);
			// Returns the text after the first full stop that is not the first
			// character, without leading spaces.
			
			int I = 0;
			int Str_Length = 0;
			
			Str_Length = Strings.Len(Input_str);
			if(Str_Length == 0)
			{
				result = "";
				return result;
			}
			
			for(I = 1; I <= Str_Length; I+=1)
			{
				if(Input_str.Substring(I-1, Math.Min(1, Input_str.Length-(I-1))) == ".")
				{
					if(I != 1)
					{
						result = Strings.LTrim(Strings.Right(Input_str, Str_Length - I));
						return result;
					}
				}
			}
			result = "";
			return result;
		}
		
		
		/// <summary>
		/// Follows the same rule as String_After_Comma, but for a hash: "A#12" gives "12", while
		/// "#12" gives "" because a hash in the first position is skipped.
		/// </summary>
		public static string String_After_Hash(ref string Input_str)
		{
			string result = default(string);
			// Returns the text after the first hash that is not the first
			// character, without leading spaces.
			
			int I = 0;
			int Str_Length = 0;
			
			Str_Length = Strings.Len(Input_str);
			if(Str_Length == 0)
			{
				result = "";
				return result;
			}
			
			for(I = 1; I <= Str_Length; I+=1)
			{
				if(Input_str.Substring(I-1, Math.Min(1, Input_str.Length-(I-1))) == "#")
				{
					if(I != 1)
					{
						result = Strings.LTrim(Strings.Right(Input_str, Str_Length - I));
						return result;
					}
				}
			}
			result = "";
			return result;
		}
		
		// Encapsulate a Hex with lead Zeros.
		
		public static string Hex_Format(ref short Data_word, ref short Digits)
		{
			// Pads Conversion.Hex of Data_word with leading zeros up to Digits. Example: Data_word
			// 26 with Digits 4 gives "1A" and a Pad of 2, so the result is "001A". When the hex
			// text is longer than Digits, Pad is negative, the loop does not run and nothing is
			// cut. A negative short gives its four-digit form, such as "FFFF" for -1.
			string result = default(string);
			
			short I = 0;
			short Pad = 0;
			string Hex_Word_Pad  =  "";
			
			Pad = checked((short) (Digits - Strings.Len(Conversion.Hex(Data_word))));
			
			Hex_Word_Pad = "";
			for(I = 1; I <= Pad; I+=1)
			{
				Hex_Word_Pad = Hex_Word_Pad + "0";
			}
			result = Hex_Word_Pad + Conversion.Hex(Data_word);
			return result;
		}
		
		
		
		// v3.02-o Hardware Change
		// v1.15 Hardware Change
		public static void XPV7ParameterInitialisation()
		{
			// After Failure to respond or Software Reset. Also Power Up.
			
			Read_PCB_Info = false;
			
			// Also resets the serial counter that XPV7Information appends to new serial numbers.
			// The loop below sets indexes 1 to Channels to 1, so index 0, which holds the unit's
			// sample rate, keeps its last value.
			Info_flag = false;
			Calibration_flag = false;
			
			LatestSerialNumber.Value = "0001";
			
			I = 1;
			do 
			{
				Atod_Offset[I] = 1;
				Atod_Gain[I] = 1;
				Atod_Sample_Rate[I] = 1;
				I++;
			}while(I <= Channels);
		} // end of subroutine XPV7ParameterInitialisation
		
		/// <summary>
		/// Returns the text from Open_USB_Port, or "XPV7 not found" when no unit was accepted. Only
		/// when that text equals PortOpenText does it purge, send U1, start USB_Read_Period and set
		/// Run_flag; any other text is returned with nothing started.
		/// </summary>
		public static string StartDataFlow()
		{
			string result = default(string);
			if(XPV7Found)
			{
				ReadBlock.Value = "";
				result = PacerPerformanceSystem.USBModule.Open_USB_Port();
				if(result == PacerPerformanceSystem.USBModule.PortOpenText)
				{
					PacerPerformanceSystem.USBModule.USB_Purge();
					string Command_Str = "U1\r";
					PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
					PacerPerformanceSystem.MainForm.DefInstance.USB_Read_Period.Enabled = true;
					Run_flag = true;
				}
			}
			else
			{
				result = "XPV7 not found";
			}
			return result;
		}
		
		/// <summary>
		/// Sends U0 without opening the port and whatever the state of Run_flag, stops
		/// USB_Read_Period, clears Run_flag and returns the text from Close_USB_Port.
		/// </summary>
		public static string StopDataFlow()
		{
			string result = default(string);
			string Command_Str = "U0\r";
			PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
			PacerPerformanceSystem.MainForm.DefInstance.USB_Read_Period.Enabled = false;
			Run_flag = false;
			result = PacerPerformanceSystem.USBModule.Close_USB_Port();
			return result;
		}
		
		/// <summary>
		/// Reads ReadBlock as Channels pairs of offset and gain for indexes 0 to 4, then the sample
		/// rate and averaging count into index 0: twelve comma-terminated fields in that order.
		/// Each field goes through Val, so "" or non-numeric text gives 0 and "12abc" gives 12. A
		/// value outside the short range throws OverflowException.
		/// </summary>
		public static void XPV7_Cal_Data()
		{
			string Temp_Str;
			
			I = 0;
			do
			{
				Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
				PacerPerformanceSystem.XPV7_Support.Atod_Offset[I] = checked((short) Math.Round(Conversion.Val(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
				PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = PacerPerformanceSystem.XPV7_Support.String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
				PacerPerformanceSystem.XPV7_Support.Atod_Gain[I] = checked((short) Math.Round(Conversion.Val(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
				PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = PacerPerformanceSystem.XPV7_Support.String_After_Comma(ref Temp_Str);
				I++;
			}while(I < Channels);
			Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
			PacerPerformanceSystem.XPV7_Support.Atod_Sample_Rate[0] = checked((short) Math.Round(Conversion.Val(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str))));
			Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
			PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = PacerPerformanceSystem.XPV7_Support.String_After_Comma(ref Temp_Str);
			Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
			PacerPerformanceSystem.XPV7_Support.Atod_Average[0] = checked((short) Math.Round(Conversion.Val(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str))));
			Temp_Str = Strings.Trim(PacerPerformanceSystem.XPV7_Support.ReadBlock.Value);
			PacerPerformanceSystem.XPV7_Support.ReadBlock.Value = PacerPerformanceSystem.XPV7_Support.String_After_Comma(ref Temp_Str);
			GotXPV7CalInfo = true;
		}
		
		/// <summary>
		/// Found picks the main form title and the shared demo flag: false switches the program
		/// into demonstration mode.
		/// </summary>
		private static void ShowXPV7Status(ref bool Found)
		{
			if (Found)
			{
				PacerPerformanceSystem.MainForm.DefInstance.Text = "Pacer Performance System - XPV7 Interface";
				PacerPerformanceSystem.PacerDeclares.demo = false;
			}
			else
			{
				PacerPerformanceSystem.MainForm.DefInstance.Text = "Pacer Performance System - Interface Unit not found - demonstration mode" ;
				PacerPerformanceSystem.PacerDeclares.demo = true;
			} // end if stat =
		}
		
		public static void XPV7Information(ref string EEPROMStatus)
		{
			string Temp_Str;
			short Option_Index;
			short Option_State;
			
			// Cleared first so that a rejected status reports the unit as missing to
			// ShowXPV7Status.
			XPV7Found = false;
			
			if(Strings.Trim(EEPROMStatus) == "EMPTY" | 
				Strings.Trim(EEPROMStatus) == "FACTORY" | 
				Strings.Trim(EEPROMStatus) == "TAMPERED")
			{
				XPV7Found = true;
				
				Calibration_Status.Value = Strings.Trim(EEPROMStatus);
				
				// ReadBlock still starts with the status field, so this first step drops it.
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				Copyright.Value = String_To_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				TradeMark.Value = String_To_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ModelNumber.Value = String_To_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				VersionNumber.Value = String_To_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				
				
				// An EMPTY unit has no stored serial, so one is built from the current year, a
				// two-digit month and LatestSerialNumber. The current month is used only when it
				// is later than characters 5 and 6 of the reply's serial field. For "02", month 3
				// uses the current month, while month 1 or 2 keeps "02". The serial field is
				// consumed below in both branches.
				if(Strings.Trim(EEPROMStatus) == "EMPTY")
				{
					// Serial: Year, 2 Digit Month, Latest Serial Number.
					SerialNumber.Value = Strings.Trim(Conversion.Str(DateAndTime.Year(DateAndTime.Now)));
					Temp_Str = Strings.Trim(ReadBlock.Value);
					if(DateAndTime.Month(DateAndTime.Now) > Conversion.Val(Strings.Mid(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str), 5, 2)))
					{
						SerialNumber.Value = Strings.Trim(SerialNumber.Value) + Strings.Trim(Support.Format(Conversion.Str(DateAndTime.Month(DateAndTime.Now)), "00"));
					}
					else
					{
						Temp_Str = Strings.Trim(ReadBlock.Value);
						SerialNumber.Value = Strings.Trim(SerialNumber.Value) + Strings.Mid(PacerPerformanceSystem.XPV7_Support.String_To_Comma(ref Temp_Str), 5, 2);
					}
					SerialNumber.Value = Strings.Trim(SerialNumber.Value) + LatestSerialNumber.Value;
				}
				else
				{
					Temp_Str = Strings.Trim(ReadBlock.Value);
					SerialNumber.Value = String_To_Comma(ref Temp_Str);
				}
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				Calibration_Date.Value = String_To_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				
				Temp_Str = Strings.Trim(ReadBlock.Value);
				// An empty field gives 0, and a value outside the int range throws
				// OverflowException.
				Data_Write_Count_XPV7 = checked((int) Math.Round(Conversion.Val(String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				OPMode_in_XPV7 = checked((int) Math.Round(Conversion.Val(String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				DAMode_in_XPV7 = checked((int) Math.Round(Conversion.Val(String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ExtMode_in_XPV7 = checked((int) Math.Round(Conversion.Val(String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				Temp_Str = Strings.Trim(ReadBlock.Value);
				Sys_fault_in_XPV7 = checked((int) Math.Round(Conversion.Val(String_To_Comma(ref Temp_Str))));
				Temp_Str = Strings.Trim(ReadBlock.Value);
				ReadBlock.Value = String_After_Comma(ref Temp_Str);
				
				// GetVersion turns text such as "2.0.4" into 2004, so the PCB options field is
				// read only from that version on. Older replies end after Sys_fault.
				if(GetVersion(VersionNumber.Value) >= 2004)
				{
					Temp_Str = Strings.Trim(ReadBlock.Value);
					PCB_Options.Value = String_To_Comma(ref Temp_Str);
					Temp_Str = Strings.Trim(ReadBlock.Value);
					ReadBlock.Value = String_After_Comma(ref Temp_Str);
				}
				
				// For versions 2004 to 2006, codes for options 8, 9 and 10 are derived from option
				// 1 and appended. With option 1 off, it appends "H", then "J" for model XPV7 or
				// "I" for XPV6+, then "K"; with option 1 on, it appends only "G". Each code lands
				// just after the trimmed field, so GetSystemName reads it as option 8 only when
				// the field had 7 characters.
				if(GetVersion(VersionNumber.Value) > 2003)
				{
					if(GetVersion(VersionNumber.Value) < 2007)
					{
						Option_Index = 1;
						if(GetOption(ref Option_Index) == 0)
						{
							Option_Index = 8;
							Option_State = 1;
							PCB_Options.Value = Strings.Trim(PCB_Options.Value) + Strings.Trim(SetOption(ref Option_Index, ref Option_State));
							if(Strings.Trim(ModelNumber.Value) == "XPV7")
							{
								Option_Index = 9;
								Option_State = 1;
								PCB_Options.Value = Strings.Trim(PCB_Options.Value) + Strings.Trim(SetOption(ref Option_Index, ref Option_State));
							}
							if(Strings.Trim(ModelNumber.Value) == "XPV6+")
							{
								Option_Index = 9;
								Option_State = 0;
								PCB_Options.Value = Strings.Trim(PCB_Options.Value) + Strings.Trim(SetOption(ref Option_Index, ref Option_State));
							}
							Option_Index = 10;
							Option_State = 0;
							PCB_Options.Value = Strings.Trim(PCB_Options.Value) + Strings.Trim(SetOption(ref Option_Index, ref Option_State));
						}
						else
						{
							Option_Index = 8;
							Option_State = 0;
							PCB_Options.Value = Strings.Trim(PCB_Options.Value) + Strings.Trim(SetOption(ref Option_Index, ref Option_State));
						}
					}
				}
				
				
				GotXPV7SystemInfo = true;
			}
		}
		
		
		/// <summary>
		/// Reads the character at 1-based position Index of PCB_Options and returns its state bit,
		/// to match SetOption. The characters 0, 3, 4, 6, 8 and A, C, E through U read as 0; 1, 2,
		/// 5, 7, 9 and B, D, F through V read as 1. Lowercase letters, spaces, W to Z and positions
		/// past the end read as 0. An Index below 1 makes Mid throw ArgumentException.
		/// </summary>
		public static short GetOption(ref short Index)
		{
			short result = 0;
			// Decodes Alphanumeric to Associated Parameter
			// Undefined is a 0. Unknown is a 0.
			
			if(Strings.Mid(PCB_Options.Value, Index, 1) == "0")
			{
				{
					result = 0;
					return result;
				}
			}
			else
			{
				if(Strings.Mid(PCB_Options.Value, Index, 1) == "1")
				{
					{
						result = 1;
						return result;
					}
				}
				else
				{
					if(Strings.Mid(PCB_Options.Value, Index, 1) == "3")
					{
						{
							result = 0;
							return result;
						}
					}
					else
					{
						if(Strings.Mid(PCB_Options.Value, Index, 1) == "2")
						{
							{
								result = 1;
								return result;
							}
						}
						else
						{
							if(Strings.Mid(PCB_Options.Value, Index, 1) == "4")
							{
								{
									result = 0;
									return result;
								}
							}
							else
							{
								if(Strings.Mid(PCB_Options.Value, Index, 1) == "5")
								{
									{
										result = 1;
										return result;
									}
								}
								else
								{
									if(Strings.Mid(PCB_Options.Value, Index, 1) == "6")
									{
										{
											result = 0;
											return result;
										}
									}
									else
									{
										if(Strings.Mid(PCB_Options.Value, Index, 1) == "7")
										{
											{
												result = 1;
												return result;
											}
										}
										else
										{
											if(Strings.Mid(PCB_Options.Value, Index, 1) == "8")
											{
												{
													result = 0;
													return result;
												}
											}
											else
											{
												if(Strings.Mid(PCB_Options.Value, Index, 1) == "9")
												{
													{
														result = 1;
														return result;
													}
												}
												else
												{
													if(Strings.Mid(PCB_Options.Value, Index, 1) == "A")
													{
														{
															result = 0;
															return result;
														}
													}
													else
													{
														if(Strings.Mid(PCB_Options.Value, Index, 1) == "B")
														{
															{
																result = 1;
																return result;
															}
														}
														else
														{
															if(Strings.Mid(PCB_Options.Value, Index, 1) == "C")
															{
																{
																	result = 0;
																	return result;
																}
															}
															else
															{
																if(Strings.Mid(PCB_Options.Value, Index, 1) == "D")
																{
																	{
																		result = 1;
																		return result;
																	}
																}
																else
																{
																	if(Strings.Mid(PCB_Options.Value, Index, 1) == "E")
																	{
																		{
																			result = 0;
																			return result;
																		}
																	}
																	else
																	{
																		if(Strings.Mid(PCB_Options.Value, Index, 1) == "F")
																		{
																			{
																				result = 1;
																				return result;
																			}
																		}
																		else
																		{
																			if(Strings.Mid(PCB_Options.Value, Index, 1) == "G")
																			{
																				{
																					result = 0;
																					return result;
																				}
																			}
																			else
																			{
																				if(Strings.Mid(PCB_Options.Value, Index, 1) == "H")
																				{
																					{
																						result = 1;
																						return result;
																					}
																				}
																				else
																				{
																					if(Strings.Mid(PCB_Options.Value, Index, 1) == "I")
																					{
																						{
																							result = 0;
																							return result;
																						}
																					}
																					else
																					{
																						if(Strings.Mid(PCB_Options.Value, Index, 1) == "J")
																						{
																							{
																								result = 1;
																								return result;
																							}
																						}
																						else
																						{
																							if(Strings.Mid(PCB_Options.Value, Index, 1) == "K")
																							{
																								{
																									result = 0;
																									return result;
																								}
																							}
																							else
																							{
																								if(Strings.Mid(PCB_Options.Value, Index, 1) == "L")
																								{
																									{
																										result = 1;
																										return result;
																									}
																								}
																								else
																								{
																									if(Strings.Mid(PCB_Options.Value, Index, 1) == "M")
																									{
																										{
																											result = 0;
																											return result;
																										}
																									}
																									else
																									{
																										if(Strings.Mid(PCB_Options.Value, Index, 1) == "N")
																										{
																											{
																												result = 1;
																												return result;
																											}
																										}
																										else
																										{
																											if(Strings.Mid(PCB_Options.Value, Index, 1) == "O")
																											{
																												{
																													result = 0;
																													return result;
																												}
																											}
																											else
																											{
																												if(Strings.Mid(PCB_Options.Value, Index, 1) == "P")
																												{
																													{
																														result = 1;
																														return result;
																													}
																												}
																												else
																												{
																													if(Strings.Mid(PCB_Options.Value, Index, 1) == "Q")
																													{
																														{
																															result = 0;
																															return result;
																														}
																													}
																													else
																													{
																														if(Strings.Mid(PCB_Options.Value, Index, 1) == "R")
																														{
																															{
																																result = 1;
																																return result;
																															}
																														}
																														else
																														{
																															if(Strings.Mid(PCB_Options.Value, Index, 1) == "S")
																															{
																																{
																																	result = 0;
																																	return result;
																																}
																															}
																															else
																															{
																																if(Strings.Mid(PCB_Options.Value, Index, 1) == "T")
																																{
																																	{
																																		result = 1;
																																		return result;
																																	}
																																}
																																else
																																{
																																	if(Strings.Mid(PCB_Options.Value, Index, 1) == "U")
																																	{
																																		{
																																			result = 0;
																																			return result;
																																		}
																																	}
																																	else
																																	{
																																		if(Strings.Mid(PCB_Options.Value, Index, 1) == "V")
																																		{
																																			{
																																				result = 1;
																																				return result;
																																			}
																																		}
																																		else
																																		{
																																			result = 0;
																																			return result;
																																		}
																																		
																																	}
																																}
																																
																															}
																															
																														}
																														
																													}
																													
																												}
																												
																											}
																											
																										}
																										
																									}
																									
																								}
																								
																							}
																							
																						}
																						
																					}
																					
																				}
																				
																			}
																			
																		}
																		
																	}
																	
																}
																
															}
															
														}
														
													}
													
												}
												
											}
											
										}
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Maps option positions 0 to 15 to one character, and the choice of character also encodes
		/// the state; GetOption reverses this. Example: Index 8 gives "H" with State 1 and "G" with
		/// State 0. Any nonzero State counts as on, and an Index outside 0 to 15 gives "".
		/// </summary>
		public static string SetOption(ref short Index, ref short State)
		{
			string result = default(string);
			// Converts an option position and state to its alphanumeric code.
			
			if(State == 0)
			{
				{
					switch(Index)
					{
						case 0:  
							result = "0";
							break;
						case 1:  
							result = "3";
							break;
						case 2:  
							result = "4";
							break;
						case 3:  
							result = "6";
							break;
						case 4:  
							result = "8";
							break;
						case 5:  
							result = "A";
							break;
						case 6:  
							result = "C";
							break;
						case 7:  
							result = "E";
							break;
						case 8:  
							result = "G";
							break;
						case 9:  
							result = "I";
							break;
						case 10:  
							result = "K";
							break;
						case 11:  
							result = "M";
							break;
						case 12:  
							result = "O";
							break;
						case 13:  
							result = "Q";
							break;
						case 14:  
							result = "S";
							break;
						case 15:  
							result = "U";
							break;
						default:
							result = "";
							return result;
					} //end switch
				}
			}
			else
			{
				{
					switch(Index)
					{
						case 0:  
							result = "1"; 
							break;
						case 1:  
							result = "2"; 
							break;
						case 2:  
							result = "5"; 
							break;
						case 3:  
							result = "7"; 
							break;
						case 4:  
							result = "9"; 
							break;
						case 5:  
							result = "B";
							break;
						case 6:  
							result = "D";
							break;
						case 7:  
							result = "F";
							break;
						case 8:  
							result = "H";
							break;
						case 9:  
							result = "J";
							break;
						case 10:  
							result = "L";
							break;
						case 11:  
							result = "N";
							break;
						case 12:  
							result = "P";
							break;
						case 13:  
							result = "R";
							break;
						case 14:  
							result = "T";
							break;
						case 15:  
							result = "V";
							break;
						default:
							result = "";
							return result;
					} //end switch
				}
			}
			return result;
		}
		
		
		/// <summary>
		/// Folds a dotted version into one number as major × 1000 + middle × 100 + last. Example:
		/// in "2.4.1", "2" gives 2000, the remaining "4.1" adds 400 and "1" adds 1, which makes
		/// 2401. Parts missing from the text count as 0, so "2.4" gives 2000 because "4" has no
		/// full stop after it. A result above 32767 throws OverflowException.
		/// </summary>
		public static short GetVersion(string VersStr)
		{
			short result = 0;
			// The numerical value must be adjusted to ensure that
			// the numerical order is the same as the products
			// lifetime.
			
			string O_Str = "";
			
			O_Str = Strings.Trim(VersStr);
			result = checked((short) Math.Round(Conversion.Val(String_To_Full_Stop(ref O_Str)) * 1000d));
			
			O_Str = Strings.Trim(VersStr);
			// VersStr is a local copy, so narrowing it here does not change the caller's string.
			VersStr = String_After_Full_Stop(ref O_Str);
			O_Str = Strings.Trim(VersStr);
			result = checked((short) Math.Round(result + Conversion.Val(String_To_Full_Stop(ref O_Str)) * 100.0d));
			
			O_Str = Strings.Trim(VersStr);
			VersStr = String_After_Full_Stop(ref O_Str);
			result = checked((short) Math.Round(result + Conversion.Val(Strings.Trim(VersStr))));
			
			return result;
		}
		
		
		
		/// <summary>
		/// Does nothing while data is already flowing. Otherwise it starts the flow, keeps the
		/// result in FlowStatus and, only if the port opened, resets CurIndex and the shared sample
		/// counters.
		/// </summary>
		public static void PurgeWholeSystem()
		{
			if(!Run_flag)
			{
				FlowStatus = StartDataFlow();
				if(FlowStatus == PacerPerformanceSystem.USBModule.PortOpenText)
				{
					CurIndex = 1L;
					PacerPerformanceSystem.PacerDeclares.samplecount = 1;
					PacerPerformanceSystem.PacerDeclares.Samples = 200;
				}
			}
		}
		
		/// <summary>
		/// Works only for versions above 2003: option 8 off gives Platform, and otherwise option 9
		/// picks Force 2 or Force 3. Older versions, and version text that GetVersion reads as 0,
		/// give "Undefined".
		/// </summary>
		public static string GetSystemName()
		{
			string result = default(string);
			string System_Name  =  "Undefined";
			short Option_Index;
			
			if(GetVersion(VersionNumber.Value) > 2003)
			{
				Option_Index = 8;
				if(GetOption(ref Option_Index) == 0)
				{
					System_Name = "Platform";
				}
				else
				{
					Option_Index = 9;
					if(GetOption(ref Option_Index) == 0)
					{
						System_Name = "Force 2 -- Treadmill";
					}
					else
					{
						System_Name = "Force 3 -- Treadmill";
					}
				}
			}
			else
			{
				System_Name = "Undefined";
			}
			result = System_Name;
			return result;
		}
		
		
		/// <summary>
		/// Conversion.Str puts a leading space before a non-negative number, so 512 sends "D2= 512"
		/// followed by a carriage return. The port is opened and left open, and no reply is read
		/// here.
		/// </summary>
		public static void XPV7_DA_Setting(int davalue)
		{
			PacerPerformanceSystem.USBModule.Open_USB_Port();
			string Command_Str = "D2=" + Conversion.Str(davalue) + "\r";
			PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
		}
		
		/// <summary>
		/// Each argument is sent as one character whose code is its value, so Flags 3 sends
		/// character code 3. Strings.Chr throws ArgumentException outside -32768 to 65535. The port
		/// is opened, purged, written and closed without waiting for a reply.
		/// </summary>
		public static void Configure_Remote_Output(short Flags, int PulsePeriod, int DelayAdvance)
		{
			PacerPerformanceSystem.USBModule.Open_USB_Port();
			PacerPerformanceSystem.USBModule.USB_Purge();
			string Command_Str = "E0" + Strings.Chr(Flags) + Strings.Chr(PulsePeriod) + Strings.Chr(DelayAdvance) + "\r";
			PacerPerformanceSystem.USBModule.USB_write(ref Command_Str);
			PacerPerformanceSystem.USBModule.Close_USB_Port();
		}
		
		/// <summary>
		/// Set to 1 by PurgeWholeSystem when a flow starts.
		/// </summary>
		public static long CurIndex = 0;
		public static string FlowStatus;
		/// <summary>
		/// Set only by XPV7Information when it accepts a status. It is cleared there and by the
		/// first hardware-reset stage, and StartDataFlow does not start without it.
		/// </summary>
		public static bool XPV7Found = false;
		/// <summary>
		/// Both flags are cleared when their request is sent and set only after the matching reply
		/// has been fully parsed.
		/// </summary>
		public static bool GotXPV7SystemInfo = false;
		public static bool GotXPV7CalInfo = false;
		/// <summary>
		/// Loop counter shared by XPV7ParameterInitialisation and XPV7_Cal_Data.
		/// </summary>
		private static short I = 0;
	}
}
#pragma warning restore 1591
