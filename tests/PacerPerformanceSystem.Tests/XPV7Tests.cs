/*
 * Exercises the XPV7 interface code: the handshake that runs when the form opens, the reset and
 * awake-check chains, the averaging delay, and the parsing and string helpers. The read timer
 * steps through each chain by changing Read_Function on every pass. XPV7_Support keeps its state
 * in statics, so the tests set Read_Function directly, call ServiceUSBReadDelay for one pass, then
 * pump messages until the USB_Read_Delay timer is disabled. The parsing tests build the
 * comma-separated system-information reply in ReadBlock and read back each field.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace PacerPerformanceSystem.Tests
{
    public class XPV7Tests
    {
        [Fact]
        public void TheHandshakeAtStartFindsTheUnit()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=walk");

                // A found unit puts its name in the title and leaves demonstration mode off.
                Assert.Equal("Pacer Performance System - XPV7 Interface", form.Text);
                Assert.True(XPV7_Support.XPV7Found);
                Assert.False(PacerDeclares.demo);
                Assert.Equal(200, XPV7_Support.Atod_Sample_Rate[0]);
                Assert.Equal("XPV7", XPV7_Support.ModelNumber.Value.Trim());
                Assert.Equal("2015030001", XPV7_Support.SerialNumber.Value.Trim());
            });
        }

        [Fact]
        public void AnUnknownStatusWordGivesDemonstrationMode()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("status=BROKEN");

                // An unknown status word counts as no unit, so the program runs in demonstration
                // mode.
                Assert.Equal("Pacer Performance System - Interface Unit not found - demonstration mode", form.Text);
                Assert.False(XPV7_Support.XPV7Found);
                Assert.True(PacerDeclares.demo);
            });
        }

        [Fact]
        public void WithNoUnitTheRequestRepeatsAndTheTitleStays()
        {
            Station.OnUi(() =>
            {
                // No unit answers for 1.5 s, so the system-information request stays armed and the
                // title gets no suffix.
                MainForm form = Station.Open("unit=absent", handshakeSeconds: 1.5);

                Assert.True(form.USB_Read_Delay.Enabled);
                Assert.Equal(XPV7_Support.ReadSystemInfo, XPV7_Support.Read_Function);
                Assert.Equal("Pacer Performance System", form.Text);
                Assert.False(XPV7_Support.XPV7Found);
            });
        }

        [Fact]
        public void AHardwareResetRunsTheResetChainAndReadsTheSystemInformationAgain()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=walk");

                short function = XPV7_Support.ForceHardwareReset;
                // Starting the hardware reset clears XPV7Found at once. It comes back only when
                // the chain ends by reading the system and calibration information.
                XPV7_Support.XPV7(ref function);
                Assert.False(XPV7_Support.XPV7Found);

                Assert.Equal(new short[] { XPV7_Support.ForceHardwareReset, XPV7_Support.ForceResetLow, XPV7_Support.ForceResetHigh,
                    XPV7_Support.ResetComplete, XPV7_Support.ReadSystemInfo, XPV7_Support.ReadCalInfo }, StepsUntilTheTimerStops(form));
                Assert.True(XPV7_Support.XPV7Found);
                Assert.True(XPV7_Support.GotXPV7CalInfo);
            });
        }

        [Fact]
        public void AnAwakeCheckWithoutTheAwakeReplyRunsASoftwareResetAndReadsTheSystemInformationAgain()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=walk");

                // nothing was asked, so the read finds no awake text
                XPV7_Support.Read_Function = XPV7_Support.IsXPV7Awake;
                // Nothing asked the unit whether it was awake, so this single pass reads no awake
                // reply. It ends the automatic check and starts a software reset.
                XPV7_Support.ServiceUSBReadDelay();
                Assert.False(XPV7_Support.AutoCheckOfXPV7);

                Assert.Equal(new short[] { XPV7_Support.ForceSoftwareReset, XPV7_Support.ResetComplete,
                    XPV7_Support.ReadSystemInfo, XPV7_Support.ReadCalInfo }, StepsUntilTheTimerStops(form));
                Assert.True(XPV7_Support.XPV7Found);
                Assert.False(PacerDeclares.demo);
            });
        }

        [Fact]
        public void TheAveragingRequestWaitsUntilAllTheAveragedSamplesAreTaken()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=walk");
                XPV7_Support.AveragingData = 300;

                XPV7_Support.Read_Function = XPV7_Support.SendAveraging;
                XPV7_Support.ServiceUSBReadDelay();

                // 300 samples at 200 a second take 1.5 s
                Assert.Equal(XPV7_Support.GetOneSample, XPV7_Support.Read_Function);
                // The 1550 ms delay is the 1500 ms the averaging takes plus 50 ms more.
                Assert.Equal(1550, form.USB_Read_Delay.Interval);
                Assert.True(form.USB_Read_Delay.Enabled);
                Station.PumpUntil(() => !form.USB_Read_Delay.Enabled, 3);
            });
        }

        /// <summary>The Read_Function of each pass of the read timer, until it is no longer armed.</summary>
        private static List<short> StepsUntilTheTimerStops(MainForm form)
        {
            var steps = new List<short>();
            Station.PumpUntil(() =>
            {
                // A step is added only when Read_Function changes, so several timer passes on one
                // function count once.
                if (steps.Count == 0 || steps[steps.Count - 1] != XPV7_Support.Read_Function)
                    steps.Add(XPV7_Support.Read_Function);
                return !form.USB_Read_Delay.Enabled;
            }, 5);
            return steps;
        }

        private static void ParseSystemInformation(string status, string version, string options)
        {
            XPV7_Support.XPV7ParameterInitialisation();
            XPV7_Support.ReadBlock.Value = status + ",(c) maker,TM,XPV7," + version + ",XYZW," + "01/02/2020,3,1,2,0,5," + options + ",";
            XPV7_Support.XPV7Information(ref status);
        }

        [Fact]
        public void XPV7InformationReadsTheSystemInformationInOrder()
        {
            ParseSystemInformation("FACTORY", "2.0.7", "1234567");
            Assert.True(XPV7_Support.XPV7Found);
            Assert.Equal("(c) maker", XPV7_Support.Copyright.Value.Trim());
            Assert.Equal("XYZW", XPV7_Support.SerialNumber.Value.Trim());
            Assert.Equal("01/02/2020", XPV7_Support.Calibration_Date.Value.Trim());
            // Of the five numbers, the first is the write count, the third the DA mode and the
            // fifth Sys_fault_in_XPV7. The 1 and 0 between them are not checked.
            Assert.Equal(3, XPV7_Support.Data_Write_Count_XPV7);
            Assert.Equal(2, XPV7_Support.DAMode_in_XPV7);
            Assert.Equal(5, XPV7_Support.Sys_fault_in_XPV7);
            Assert.Equal("1234567", XPV7_Support.PCB_Options.Value.Trim());

            // an EMPTY EEPROM gets a serial of year, month and the latest serial number
            ParseSystemInformation("EMPTY", "2.0.7", "1234567");
            // The date-based serial replaces XYZW.
            Assert.Equal(DateTime.Now.Year + DateTime.Now.ToString("MM") + "0001", XPV7_Support.SerialNumber.Value.Trim());

            // versions 2004 to 2006 get the options 8 to 10 appended
            ParseSystemInformation("TAMPERED", "2.0.5", "0234567");
            // Version 2.0.5 gets HJK after the seven options and 2.0.4 gets G. The system name
            // then follows from the resulting options string.
            Assert.Equal("0234567HJK", XPV7_Support.PCB_Options.Value.Trim());
            Assert.Equal("Force 3 -- Treadmill", XPV7_Support.GetSystemName());
            ParseSystemInformation("TAMPERED", "2.0.4", "1234567");
            Assert.Equal("1234567G", XPV7_Support.PCB_Options.Value.Trim());
            Assert.Equal("Platform", XPV7_Support.GetSystemName());

            ParseSystemInformation("WRONG", "2.0.7", "1234567");
            // A status word outside those accepted leaves the unit not found.
            Assert.False(XPV7_Support.XPV7Found);
        }

        [Fact]
        public void GetVersionOrdersVersionsAsNumbers()
        {
            // The parts are weighted 1000, 100 and 1, so 2.10.0 gives 2000 + 1000 + 0 = 3000,
            // larger than 2.1.3 at 2103. Surrounding spaces are ignored.
            Assert.Equal(2007, XPV7_Support.GetVersion("2.0.7"));
            Assert.Equal(2103, XPV7_Support.GetVersion(" 2.1.3 "));
            Assert.Equal(3000, XPV7_Support.GetVersion("2.10.0"));
        }

        [Fact]
        public void GetOptionReadsWhatSetOptionWrites()
        {
            for (short index = 0; index <= 15; index++)
                for (short state = 0; state <= 1; state++)
                {
                    short i = index, s = state, position = 1;
                    // Each write replaces the whole options string with what SetOption returns,
                    // and position 1 must then read back the state just written.
                    XPV7_Support.PCB_Options.Value = XPV7_Support.SetOption(ref i, ref s);
                    Assert.Equal(state, XPV7_Support.GetOption(ref position));
                }
            short outside = 16, on = 1, first = 1;
            // Index 16 is beyond the 0 to 15 range and gives an empty string. A letter such as Z
            // at the position reads as 0.
            Assert.Equal("", XPV7_Support.SetOption(ref outside, ref on));
            XPV7_Support.PCB_Options.Value = "Z";
            Assert.Equal(0, XPV7_Support.GetOption(ref first));
        }

        [Fact]
        public void TheStringHelpersSplitAtTheFirstSeparatorAfterTheFirstCharacter()
        {
            string text = " ab,cd, ef";
            // Leading spaces are dropped from the returned part, as are spaces after the comma in
            // the remainder.
            Assert.Equal("ab", XPV7_Support.String_To_Comma(ref text));
            text = "ab, cd, ef";
            Assert.Equal("cd, ef", XPV7_Support.String_After_Comma(ref text));
            text = ",ab,cd";
            // The search for a separator starts after the first character. So a leading comma
            // stays in the result, and a hash in first place is not found, which gives an empty
            // string.
            Assert.Equal(",ab", XPV7_Support.String_To_Comma(ref text));
            text = "no comma";
            // Without a separator both parts are empty, which is why the built reply ends in a
            // comma.
            Assert.Equal("", XPV7_Support.String_To_Comma(ref text));
            Assert.Equal("", XPV7_Support.String_After_Comma(ref text));
            text = "2.0.7";
            // The split happens at the first full stop only: 2 before it and 0.7 after it.
            Assert.Equal("2", XPV7_Support.String_To_Full_Stop(ref text));
            Assert.Equal("0.7", XPV7_Support.String_After_Full_Stop(ref text));
            text = "a# b";
            Assert.Equal("b", XPV7_Support.String_After_Hash(ref text));
            text = "#b";
            Assert.Equal("", XPV7_Support.String_After_Hash(ref text));
        }
    }
}
