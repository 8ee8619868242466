/*
 * Keeps the program's settings in an INI file and turns recorded treadmill samples into derived
 * measures: filtered force and heart-rate traces, velocity, acceleration, horizontal force, power,
 * work, rolling averages, gait events and a polynomial least-squares fit. All recorded data lives
 * in static arrays on PacerDeclares, indexed from 0 up to samplecount, and every method here reads
 * and writes those arrays directly rather than taking them as arguments. FindProgramFolder must
 * run first because it sets configfile, which LoadSettings and SaveSettings read. After a
 * recording, CalculateCurve3Data runs Differentiate before the work step, and GaitMeasures then
 * reads hforce, power and work. RealtimeGaitMeasures runs once per new sample, keeps its state in
 * static fields, and clears that state while samplecount is at most 5.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using PacerPerformanceSystem.My;
using System.Drawing;

namespace PacerPerformanceSystem {
/// <summary>
/// Every member is static. State shared across calls lives either in the static fields below or in
/// PacerDeclares.
/// </summary>
[Microsoft.VisualBasic.CompilerServices.StandardModule]
internal sealed class PacerFunctions {

        //history of the filter used by Smooth
        private static double[] filterhistory = new double[4];
        //history of the filter used by SmoothDistance
        private static double[] distancefilterhistory = new double[4];

        //state kept between calls of RealtimeGaitMeasures
        private static float peakvforce;
        /// <summary>
        /// Running maxima of the four corner channels since each was last cleared. Channels 2 and 3
        /// are cleared on every committed step, and comparing them decides which side's toe-off
        /// test may fire.
        /// </summary>
        private static float peakvforce1;
        private static float peakvforce2;
        private static float peakvforce3;
        private static float peakvforce4;
        /// <summary>
        /// Candidate sample indices of the latest detected heel strike and toe-off on each side. A
        /// candidate only takes effect when it is larger than the matching last... field.
        /// </summary>
        private static long rightstepsample;
        private static long leftstepsample;
        private static long righttoeoffsample;
        private static long lefttoeoffsample;
        /// <summary>
        /// Sample indices of the last committed events. Comparing them with the candidates stops
        /// one event from being counted twice. They also set the minimum spacing between
        /// detections.
        /// </summary>
        private static long lastrightstep;
        private static long prevrightstep;
        private static long lastleftstep;
        private static long lastrighttoeoff;
        private static long lastlefttoeoff;
        /// <summary>
        /// Sample index of the most recent call on which both feet were in support. RTWalk is
        /// derived from it.
        /// </summary>
        private static long lastdoublesupport;
        /// <summary>
        /// Step lengths persist between calls, so RTStrideLength always averages the latest left
        /// value with the latest right value, even when only one of them changed on this call.
        /// </summary>
        private static float rightsteplength;
        private static float leftsteplength;

        /// <summary>
        /// The VBByRefStr marshalling lets the API write the value into the preallocated string
        /// that GetFromINI passes as lpReturnedString.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Looks for PPSConfig.ini first under the PUBLIC documents folder and then under the
        /// ALLUSERSPROFILE one. On success it sets PPSPublicFolder and configfile. It returns false
        /// only when both lookups fail, and in that case configfile is left unchanged.
        /// </summary>
        public static bool FindProgramFolder()
        {
            string cfile;
            // FileSystem.Dir returns an empty string when no file matches, and that empty result
            // is the not-found test used here.
            PacerDeclares.PPSPublicFolder = Environment.GetEnvironmentVariable("PUBLIC") + @"\Documents\Pacer Performance System\";
            cfile = FileSystem.Dir(PacerDeclares.PPSPublicFolder + "PPSConfig.ini", FileAttribute.Normal);
            if (cfile == "")
            {
                // Fallback location. PPSPublicFolder is overwritten here, so after a failure it
                // holds this second path, which is also the one shown in the message.
                PacerDeclares.PPSPublicFolder = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\Documents\Pacer Performance System\";
                cfile = FileSystem.Dir(PacerDeclares.PPSPublicFolder + "PPSConfig.ini", FileAttribute.Normal);
                if (cfile == "")
                {
                    MessageBox.Show(PacerDeclares.PPSPublicFolder + "PPSConfig.ini not found");
                    return false;
                }
            }
            // configfile is the path that every later GetFromINI and AddToINI call receives.
            PacerDeclares.configfile = PacerDeclares.PPSPublicFolder + "PPSConfig.ini";
            cfile = FileSystem.Dir(PacerDeclares.configfile, FileAttribute.Normal);
            if (cfile == "")
            {
                MyProject.Forms.MainForm.StatusMessage("Configuration file has NOT been found at " + PacerDeclares.configfile);
            }
            else
            {
                MyProject.Forms.MainForm.StatusMessage("Configuration file found: " + cfile);
            }
            return true;
        }

        /// <summary>
        /// Writes every setting back under three sections of configfile. Numbers are formatted with
        /// the invariant culture so the decimal separator is always a period. That is the form
        /// Conversion.Val in LoadSettings can read back under any regional setting.
        /// </summary>
        public static void SaveSettings()
        {
            // Each AddToINI call writes one key straight to the file through the API, so a
            // partially completed save still leaves the earlier keys updated.
            AddToINI("Sampling and Calibration", "samplerate", Convert.ToString(PacerDeclares.samplerate, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "distancecalibration", Convert.ToString(PacerDeclares.distancecalibration, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "hforcecal", Convert.ToString(PacerDeclares.hforcecal, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "hforceoffset", Convert.ToString(PacerDeclares.hforceoffset, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "vforcecal", Convert.ToString(PacerDeclares.vforcecal, CultureInfo.InvariantCulture), PacerDeclares.configfile);

            AddToINI("Sampling and Calibration", "loadcell1", Convert.ToString(PacerDeclares.loadcell1, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "loadcell2", Convert.ToString(PacerDeclares.loadcell2, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "loadcell3", Convert.ToString(PacerDeclares.loadcell3, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "loadcell4", Convert.ToString(PacerDeclares.loadcell4, CultureInfo.InvariantCulture), PacerDeclares.configfile);

            AddToINI("Sampling and Calibration", "vforceoffset", Convert.ToString(PacerDeclares.vforceoffset, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "vforceoffset1", Convert.ToString(PacerDeclares.vforceoffset1, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "vforceoffset2", Convert.ToString(PacerDeclares.vforceoffset2, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "vforceoffset3", Convert.ToString(PacerDeclares.vforceoffset3, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "vforceoffset4", Convert.ToString(PacerDeclares.vforceoffset4, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "friction", Convert.ToString(PacerDeclares.friction, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Sampling and Calibration", "totalinertia", Convert.ToString(PacerDeclares.totalinertia, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Files and Folders", "programfile", PacerDeclares.programfile, PacerDeclares.configfile);
            AddToINI("Options", "countinstage", TextFromTrueFalse(PacerDeclares.countinstage), PacerDeclares.configfile);
            AddToINI("Options", "showrealtime", TextFromTrueFalse(PacerDeclares.showrealtime), PacerDeclares.configfile);
            AddToINI("Options", "distanceunits", PacerDeclares.distanceunits, PacerDeclares.configfile);
            AddToINI("Options", "speedunits", PacerDeclares.speedunits, PacerDeclares.configfile);
            AddToINI("Options", "forceunits", PacerDeclares.forceunits, PacerDeclares.configfile);
            AddToINI("Options", "workunits", PacerDeclares.workunits, PacerDeclares.configfile);
            AddToINI("Options", "powerunits", PacerDeclares.powerunits, PacerDeclares.configfile);
            AddToINI("Options", "treadmilltype", Convert.ToString(PacerDeclares.treadmilltype), PacerDeclares.configfile);

            AddToINI("Data Analysis", "velocityfiltercutoff", Convert.ToString(PacerDeclares.velocityfiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Data Analysis", "distancefiltercutoff", Convert.ToString(PacerDeclares.distancefiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Data Analysis", "accelerationfiltercutoff", Convert.ToString(PacerDeclares.accelerationfiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Data Analysis", "vforcefiltercutoff", Convert.ToString(PacerDeclares.vforcefiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Data Analysis", "hforcefiltercutoff", Convert.ToString(PacerDeclares.hforcefiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);

            AddToINI("Data Analysis", "COPfiltercutoff", Convert.ToString(PacerDeclares.COPfiltercutoff, CultureInfo.InvariantCulture), PacerDeclares.configfile);
            AddToINI("Options", "splitdistance", Convert.ToString(PacerDeclares.splitdistance, CultureInfo.InvariantCulture), PacerDeclares.configfile);
        }

        /// <summary>
        /// Reads each setting with a fallback default. Because GetFromINI writes a missing key's
        /// default into the file, the first run fills configfile with a complete set of keys. Any
        /// exception stops the remaining reads, keeps the values already assigned, and is reported
        /// in a message box.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                // Conversion.Val parses only the leading numeric part of the text and returns 0
                // when none exists. A malformed entry therefore becomes 0 rather than throwing.
                PacerDeclares.samplerate = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "samplerate", "200", PacerDeclares.configfile)));
                PacerDeclares.distancecalibration = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "distancecalibration", "0.02", PacerDeclares.configfile)));
                PacerDeclares.hforcecal = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "hforcecal", "0.001", PacerDeclares.configfile)));
                PacerDeclares.hforceoffset = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "hforceoffset", "0.00", PacerDeclares.configfile)));
                PacerDeclares.vforcecal = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforcecal", "0.001", PacerDeclares.configfile)));
                

                PacerDeclares.loadcell1 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "loadcell1", "1.00", PacerDeclares.configfile)));
                PacerDeclares.loadcell2 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "loadcell2", "1.00", PacerDeclares.configfile)));
                PacerDeclares.loadcell3 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "loadcell3", "1.00", PacerDeclares.configfile)));
                PacerDeclares.loadcell4 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "loadcell4", "1.00", PacerDeclares.configfile)));

                PacerDeclares.vforceoffset = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforceoffset", "0.00", PacerDeclares.configfile)));
                PacerDeclares.vforceoffset1 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforceoffset1", "0.00", PacerDeclares.configfile)));
                PacerDeclares.vforceoffset2 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforceoffset2", "0.00", PacerDeclares.configfile)));
                PacerDeclares.vforceoffset3 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforceoffset3", "0.00", PacerDeclares.configfile)));
                PacerDeclares.vforceoffset4 = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "vforceoffset4", "0.00", PacerDeclares.configfile)));

                PacerDeclares.friction = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "friction", "35.00", PacerDeclares.configfile)));
                PacerDeclares.totalinertia = (float)(Conversion.Val(GetFromINI("Sampling and Calibration", "totalinertia", "34.00", PacerDeclares.configfile)));
                PacerDeclares.programfile = GetFromINI("Files and Folders", "programfile", "defaultprogram.prg", PacerDeclares.configfile);
                PacerDeclares.distanceunits = GetFromINI("Options", "distanceunits", "meters", PacerDeclares.configfile);
                PacerDeclares.speedunits = GetFromINI("Options", "speedunits", "meters/second", PacerDeclares.configfile);
                PacerDeclares.forceunits = GetFromINI("Options", "forceunits", "Newtons", PacerDeclares.configfile);
                PacerDeclares.workunits = GetFromINI("Options", "workunits", "joules", PacerDeclares.configfile);
                PacerDeclares.powerunits = GetFromINI("Options", "powerunits", "Watts", PacerDeclares.configfile);
                // The stored text is rounded to a whole number. Differentiate computes hforce from
                // the dyno model only when this value is 2.
                PacerDeclares.treadmilltype = (short)Math.Round(Conversion.Val(GetFromINI("Options", "treadmilltype", "1", PacerDeclares.configfile)));
                // Convert.ToString(true) gives "True". TrueFalseFromText lower-cases it before
                // comparing, so the default still parses as true.
                PacerDeclares.countinstage = TrueFalseFromText(GetFromINI("Options", "countinstage", Convert.ToString(true), PacerDeclares.configfile));
                PacerDeclares.showrealtime = TrueFalseFromText(GetFromINI("Options", "showrealtime", Convert.ToString(false), PacerDeclares.configfile));

                PacerDeclares.velocityfiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "velocityfiltercutoff", "4", PacerDeclares.configfile)));
                PacerDeclares.distancefiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "distancefiltercutoff", "0", PacerDeclares.configfile)));
                PacerDeclares.accelerationfiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "accelerationfiltercutoff", "0", PacerDeclares.configfile)));
                PacerDeclares.vforcefiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "vforcefiltercutoff", "0", PacerDeclares.configfile)));
                PacerDeclares.hforcefiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "hforcefiltercutoff", "0", PacerDeclares.configfile)));

                PacerDeclares.COPfiltercutoff = (float)(Conversion.Val(GetFromINI("Data Analysis", "COPfiltercutoff", "0", PacerDeclares.configfile)));
                PacerDeclares.splitdistance = (float)(Conversion.Val(GetFromINI("Options", "splitdistance", "10", PacerDeclares.configfile)));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading settings from registry." + "\r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the stored value of sKey in sSection, or sDefault when the API copies no
        /// characters. That happens when the key is absent and also when its stored value is empty.
        /// In that case a non-empty default is written into the file, so the key exists on the next
        /// read.
        /// </summary>
        public static string GetFromINI(string sSection, string sKey, string sDefault, string sIniFile)
        {
            // Builds a 255-character buffer: the first space plus 254 more added by the loop as i
            // runs from 1 to 254. Values longer than the buffer are cut to fit.
            string s = " ";
            int i = 1;
            do
            {
                s = s + " ";
                i = i + 1;
            } while (!(i > 254));
            string strDef = "";
            // An empty default is passed so that a return of 0 distinguishes "nothing found" from
            // a real value. The caller's own default is applied only afterwards.
            long lRetVal = GetPrivateProfileString(ref sSection, ref sKey, ref strDef, ref s, Strings.Len(s), ref sIniFile);
            if (lRetVal == 0)
            {
                // An empty default is returned without writing, so an absent key stays absent.
                if (sDefault != "")
                    AddToINI(sSection, sKey, sDefault, sIniFile);
                return sDefault;
            }
            else
            {
                // The API writes a NUL terminator after the value. Keeping the text before the
                // first NUL removes that terminator and the remaining padding spaces.
                return Strings.Left(s, Strings.InStr(s, "\0") - 1);
            }
        }
        //Writes file into specified INI file
        public static bool AddToINI(string sSection, string sKey, string sValue, string sIniFile)
        {
            // The API returns 0 on failure, so the result is false when the write did not succeed.
            long lRetVal = WritePrivateProfileString(ref sSection, ref sKey, ref sValue, ref sIniFile);
            return lRetVal != 0;
        }
        //Converts a text string back into TRUE or FALSE. Sometimes it is easier to save ini file in text string than the actual boolean
        public static bool TrueFalseFromText(string trueorfalse)
        {
            // The comparison ignores case because the text is lower-cased first. Any text other
            // than true or false, including an empty string, leaves the default false.
            bool result = default;
            if (string.Compare(Strings.LCase(trueorfalse), "true", false) == 0)
                result = true;
            if (string.Compare(Strings.LCase(trueorfalse), "false", false) == 0)
                result = false;
            return result;
        }
        //Converts TRUE and FALSE into Text. Sometimes it is easier to save ini file in text string than the actual boolean
        public static string TextFromTrueFalse(bool trueorfalse)
        {
            // Produces the lowercase words that SaveSettings stores and that TrueFalseFromText
            // parses back.
            if (trueorfalse)
                return "true";
            else if (!trueorfalse)
                return "false";
            else
            {
                return "unknown";
            }
        }
        //SUBROUTINE TO SMOOTH DATA USING A BIDIRECTIONAL LOW PASS FILTER TO REDUCE NOISE
        //USES THE METHOD FROM "AUTOMATIC GAIT-PHASE DETECTION TO AID NEUROMASCULAR ASSESSMENT IN INDIVIDUALS POST-ACUTE STROKE" (2004 THESIS)
        //num = number of samples to filter
        //dat1(num-1)= single-d data array of data to filter
        //Fs = sample frequency =rate of data collection
        //Fc = cutoff freq
        public static void Smooth(long Num, ref float[] dat1, float Fs, float Fc)
        {
            // Overwrites the first Num entries of dat1 with a low-pass filtered version. The data
            // is padded at both ends, then a second-order recursive filter is run forward and
            // backward twice. The backward run cancels the time shift a single forward run would
            // add. The coefficients are computed on every call, and filterhistory is shared by all
            // calls.
            float a1;
            float w;
            float w2;
            float b0;
            float b1;
            float b2;
            float a2;
            float norm;
            long Count;
            // With Fs = 200 the padding is 400 samples on each side, so signal1 needs Num + 800
            // slots plus spare room.
            double[] signal1 = new double[(int)Math.Round(Math.Round(Num + Fs * 2.0f * 2.0f + 30.0f) + 1)];
            double[] leadin1 = new double[(int)Math.Round(Math.Round(Fs * 2.0f) + 1)];
            double[] dat = new double[Num + 1];
            double[] leadout1 = new double[(int)Math.Round(Math.Round(Fs * 2.0f) + 1)];
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            //handle errors:
            if (Num < Fs * 2.0f)
                return;
            if (Fc >= Fs / 2.0f)
            {
                // Keeps the cutoff below half the sample rate, where the tangent in the
                // coefficient formula would blow up. For example, Fs = 200 with Fc = 120 becomes
                // Fc = 99.
                Fc = Fs / 2.0f - 1.0f;
                MessageBox.Show("Filter cutoff frequency is equal to greater than sample frequency / 2. Fc has been set to " + Conversion.Str(Fc), "Filter cutoff to high", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //copy some samples before and after the data, so as not to lose the ends of the data in the filtering      
            double firstvalue = dat1[0];
            double lastvalue = dat1[Num - 1];
            // The lead-in is the first 2*Fs samples point-reflected about the first value,
            // computed as 2*first minus sample. A rising start therefore continues to fall
            // smoothly before the data, rather than jumping, and the filter settles before the
            // real samples begin.
            for (Count = 0L; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)    //lead in points
            {
                leadin1[(int)Math.Round(Fs * 2.0f - 1.0f - Count)] = firstvalue * 2.0 - dat1[Count];
            }

            for (Count = 0; Count <= Num - 1; Count++)
            {
                dat[Count] = dat1[Count];
            }
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)    //lead out points
            {
                // The lead-out point-reflects the last 2*Fs samples about the last value in the
                // same way. leadout1[0] equals the last value itself.
                leadout1[Count] = lastvalue * 2.0 - dat1[(int)(Num - 1 - Count)];
            }
            //combine the three datasets.
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)
            {
                signal1[Count] = leadin1[Count];
            }
            for (Count = 0; Count <= Num - 1; Count++)
            {
                // Real data starts at index 2*Fs - 1, so with Fs = 200 sample 0 sits at
                // signal1[399]. That slot overlaps the last lead-in entry, which holds the same
                // first value.
                signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Count)] = dat[Count];
            }
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)
            {
                signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Num + Count)] = leadout1[Count];
            }
            //Calculate IIR filter parameters
            a1 = (float)(Math.Tan(3.141592654 * Fc / Fs) / 0.6595);      //0.6595=pi/(2*sqrt(2))
            // The remaining coefficients follow from a1. b1 = 2*b0 and b2 = b0 form the low-pass
            // numerator, and a1 and a2 are the feedback weights on the two previous outputs.
            w = (float)Math.Sqrt(2.0f * a1);
            w2 = a1 * a1;
            b0 = w2 / (1.0f + w + w2);
            b1 = b0 * 2.0f;
            b2 = b0;
            a2 = (2.0f * b0) / w2;
            a1 = (-2.0f * b0) + a2;                     // - sign is correct convention for IIR LPF's
            a2 = (1.0f - (2.0f * b0)) - a2;
            // The five weights sum to 1, which means unity gain at zero frequency, so a constant
            // signal passes through unchanged. Algebraically the sum is exactly 1, so the check
            // only reacts to floating-point drift.
            norm = b0 + b1 + b2 + a1 + a2;
            if ((norm < 0.9999f) | (norm > 1.0001f))
            {
                MessageBox.Show("Error in determining filter parameters");
            }
            //filter in forward and reverse direction:
            filterhistory[1] = signal1[1];
            // Each output depends on the three latest inputs and the two previous outputs.
            // filterhistory holds those two outputs, and it is seeded with the first two raw
            // samples.
            filterhistory[0] = signal1[0];
            for (Count = 2; Count <= (int)Math.Round(Num + Fs * 2.0f - 2.0f); Count++)
            {
                filterhistory[2] = (b0 * signal1[(int)Count]) + (b1 * signal1[(int)(Count - 1L)]) + b2 * signal1[(int)(Count - 2L)] + a1 * filterhistory[1] + a2 * filterhistory[0];
                // Each output is written back two steps late. The loop still reads
                // signal1[Count-1] and signal1[Count-2] as raw inputs, so the array can be
                // filtered in place. Output k ends up at index k, and the last two outputs remain
                // only in filterhistory.
                signal1[(int)(Count - 2L)] = filterhistory[0];
                filterhistory[0] = filterhistory[1];
                filterhistory[1] = filterhistory[2];
            }
            // The backward pass is seeded from the two entries at the end of the forward range:
            // the last data sample and the entry after it.
            filterhistory[1] = signal1[(int)Math.Round(Num + Fs * 2.0f - 2.0f)];
            filterhistory[0] = signal1[(int)Math.Round(Num + Fs * 2.0f - 1.0f)];
            // Runs from the end toward index 1, reading the inputs to the right. The same two-step
            // delayed write places output k at index k in reverse order.
            for (Count = (int)Math.Round(Num + Fs * 2.0f - 3.0f); Count >= 1L; Count--)
            {
                filterhistory[2] = b0 * signal1[(int)Count] + b1 * signal1[(int)(Count + 1L)] + b2 * signal1[(int)(Count + 2L)] + a1 * filterhistory[1] + a2 * filterhistory[0];
                signal1[(int)(Count + 2L)] = filterhistory[0];
                filterhistory[0] = filterhistory[1];
                filterhistory[1] = filterhistory[2];
            }
            //second pass in forward and reverse direction:
            filterhistory[1] = signal1[1];
            // A second identical forward and backward pair is applied to the already filtered
            // signal. This steepens the attenuation above the cutoff.
            filterhistory[0] = signal1[0];
            for (Count = 2L; Count <= (int)Math.Round(Num + Fs * 2.0f - 2.0f); Count++)
            {
                filterhistory[2] = (b0 * signal1[(int)Count]) + (b1 * signal1[(int)(Count - 1L)]) + b2 * signal1[(int)(Count - 2L)] + a1 * filterhistory[1] + a2 * filterhistory[0];
                signal1[(int)(Count - 2L)] = filterhistory[0];
                filterhistory[0] = filterhistory[1];
                filterhistory[1] = filterhistory[2];
            }
            filterhistory[1] = signal1[(int)Math.Round(Num + Fs * 2.0f - 2.0f)];
            filterhistory[0] = signal1[(int)Math.Round(Num + Fs * 2.0f - 1.0f)];
            for (Count = (int)Math.Round(Num + Fs * 2.0f - 3.0f); Count >= 1L; Count--)
            {
                filterhistory[2] = b0 * signal1[(int)Count] + b1 * signal1[(int)(Count + 1L)] + b2 * signal1[(int)(Count + 2L)] + a1 * filterhistory[1] + a2 * filterhistory[0];
                signal1[(int)(Count + 2L)] = filterhistory[0];
                filterhistory[0] = filterhistory[1];
                filterhistory[1] = filterhistory[2];
            }
            //return the filtered data in the original array:
            for (Count = 0; Count <= Num - 1; Count++)
            {
                // Copies back only the slice that held the real data, starting at 2*Fs - 1, and
                // casts each value to float. The padding is discarded.
                dat1[Count] = (float)(signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Count)]);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        //SUBROUTINE TO SMOOTH DATA USING A BIDIRECTIONAL LOW PASS FILTER TO REDUCE NOISE
        //USES THE METHOD FROM "AUTOMATIC GAIT-PHASE DETECTION TO AID NEUROMASCULAR ASSESSMENT IN INDIVIDUALS POST-ACUTE STROKE" (2004 THESIS)
        //num = number of samples to filter
        //dat1(num-1)= single-d data array of data to filter
        //Fs = sample frequency =rate of data collection
        //Fc = cutoff freq
        public static void SmoothDistance(long Num, ref double[] dat1, float Fs, float Fc)
        {
            // Same padded, bidirectional, two-pass filter as Smooth, but for double arrays and
            // with its own history array. Unlike Smooth it does not clamp Fc, so its callers check
            // that the cutoff is below half the sample rate before calling.
            float a1;
            float w;
            float w2;
            float b0;
            float b1;
            float b2;
            float a2;
            float norm;
            long Count;
            double[] signal1 = new double[(int)Math.Round(Math.Round(Num + Fs * 2.0f * 2.0f + 30.0f) + 1)];
            double[] leadin1 = new double[(int)Math.Round(Math.Round(Fs * 2.0f) + 1)];
            double[] dat = new double[Num + 1];
            double[] leadout1 = new double[(int)Math.Round(Math.Round(Fs * 2.0f) + 1)];

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            //handle errors:
            if (Num < Fs * 2.0f)
                return;

            //copy some samples before and after the data, so as not to lose the ends of the data in the filtering      
            double firstvalue = dat1[0];
            double lastvalue = dat1[Num - 1];
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)    //lead in points
            {
                leadin1[(int)Math.Round(Fs * 2.0f - 1.0f - Count)] = firstvalue * 2.0 - dat1[Count];
            }

            for (Count = 0; Count <= Num - 1; Count++)
            {
                dat[Count] = dat1[Count];
            }
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)    //lead out points
            {
                leadout1[Count] = lastvalue * 2.0 - dat1[(int)(Num - 1 - Count)];
            }

            //combine the three datasets.
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)
            {
                signal1[Count] = leadin1[Count];
            }
            for (Count = 0; Count <= Num - 1; Count++)
            {
                signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Count)] = dat[Count];
            }
            for (Count = 0; Count <= (int)Math.Round(Fs * 2.0f - 1.0f); Count++)
            {
                signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Num + Count)] = leadout1[Count];
            }

            //Calculate IIR filter parameters
            a1 = (float)(Math.Tan(3.141592654 * Fc / Fs) / 0.6595);      //0.6595=pi/(2*sqrt(2))
            w = (float)Math.Sqrt(2.0f * a1);
            w2 = a1 * a1;
            b0 = w2 / (1.0f + w + w2);
            b1 = b0 * 2.0f;
            b2 = b0;
            a2 = (2.0f * b0) / w2;
            a1 = (-2.0f * b0) + a2;                     // - sign is correct convention for IIR LPF's
            a2 = (1.0f - (2.0f * b0)) - a2;
            norm = b0 + b1 + b2 + a1 + a2;
            if ((norm < 0.9999f) | (norm > 1.0001f))
            {
                MessageBox.Show("Error in determining filter parameters");
            }
            //filter in forward and reverse direction:
            distancefilterhistory[1] = signal1[1];
            // Seeds the forward pass with the first two padded samples, as in Smooth.
            distancefilterhistory[0] = signal1[0];
            for (Count = 2; Count <= (int)Math.Round(Num + Fs * 2.0f - 2.0f); Count++)
            {
                distancefilterhistory[2] = (b0 * signal1[(int)Count]) + (b1 * signal1[(int)(Count - 1L)]) + b2 * signal1[(int)(Count - 2L)] + a1 * distancefilterhistory[1] + a2 * distancefilterhistory[0];
                signal1[(int)(Count - 2L)] = distancefilterhistory[0];
                distancefilterhistory[0] = distancefilterhistory[1];
                distancefilterhistory[1] = distancefilterhistory[2];
            }
            distancefilterhistory[1] = signal1[(int)Math.Round(Num + Fs * 2.0f - 2.0f)];
            distancefilterhistory[0] = signal1[(int)Math.Round(Num + Fs * 2.0f - 1.0f)];
            for (Count = (int)Math.Round(Num + Fs * 2.0f - 3.0f); Count >= 1L; Count--)
            {
                distancefilterhistory[2] = b0 * signal1[(int)Count] + b1 * signal1[(int)(Count + 1L)] + b2 * signal1[(int)(Count + 2L)] + a1 * distancefilterhistory[1] + a2 * distancefilterhistory[0];
                signal1[(int)(Count + 2L)] = distancefilterhistory[0];
                distancefilterhistory[0] = distancefilterhistory[1];
                distancefilterhistory[1] = distancefilterhistory[2];
            }
            //second pass in forward and reverse direction:
            distancefilterhistory[1] = signal1[1];
            distancefilterhistory[0] = signal1[0];
            for (Count = 2L; Count <= (int)Math.Round(Num + Fs * 2.0f - 2.0f); Count++)
            {
                distancefilterhistory[2] = (b0 * signal1[(int)Count]) + (b1 * signal1[(int)(Count - 1L)]) + b2 * signal1[(int)(Count - 2L)] + a1 * distancefilterhistory[1] + a2 * distancefilterhistory[0];
                signal1[(int)(Count - 2L)] = distancefilterhistory[0];
                distancefilterhistory[0] = distancefilterhistory[1];
                distancefilterhistory[1] = distancefilterhistory[2];
            }
            distancefilterhistory[1] = signal1[(int)Math.Round(Num + Fs * 2.0f - 2.0f)];
            distancefilterhistory[0] = signal1[(int)Math.Round(Num + Fs * 2.0f - 1.0f)];
            for (Count = (int)Math.Round(Num + Fs * 2.0f - 3.0f); Count >= 1L; Count--)
            {
                distancefilterhistory[2] = b0 * signal1[(int)Count] + b1 * signal1[(int)(Count + 1L)] + b2 * signal1[(int)(Count + 2L)] + a1 * distancefilterhistory[1] + a2 * distancefilterhistory[0];
                signal1[(int)(Count + 2L)] = distancefilterhistory[0];
                distancefilterhistory[0] = distancefilterhistory[1];
                distancefilterhistory[1] = distancefilterhistory[2];
            }
            //return the filtered data in the original array:
            for (Count = 0; Count <= Num - 1; Count++)
            {
                // No cast is needed because the result stays double.
                dat1[Count] = (signal1[(int)Math.Round(Fs * 2.0f - 1.0f + Count)]);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        // ----------------------------------------------------------
        //Sub Differentiate
        //Calculates the derivative of distance data to calculate velocity and acceleration data
        //sets the acceleration of the last 8 samples to zero to get rid of spikes caused by the differentiation
        public static void Differentiate()
        {
            // Fills acceleration, velocity, power and, for treadmill type 2, hforce for samples 0
            // to samplecount-1 from the distance trace. Acceleration and velocity are each
            // computed from their own copy of the distance, smoothed with its own cutoff, so the
            // two cutoffs can differ.
            int Cnt;
            float dv;
            float v2 = 0f;
            float v1;
            float deltaV = 0f;
            float sampleinterval;
            double[] currentdist = new double[PacerDeclares.samplecount + 1];
            // With 8 or fewer samples nothing is computed. The guard also keeps the fixed-offset
            // writes near the end of the method within range.
            if (PacerDeclares.samplecount <= 8)
                return; //don't have the time to bother
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            for (Cnt = 0; Cnt <= PacerDeclares.samplecount - 1; Cnt++)
            {
                // Distance is divided by distanceconv before differentiating, so derivatives are
                // taken in the unconverted distance scale.
                currentdist[Cnt] = PacerDeclares.distance[Cnt] / PacerDeclares.distanceconv;
            }
            // Smoothing runs only for a cutoff of at least 1 that is below half the sample rate.
            // Otherwise the raw distance is used.
            if (PacerDeclares.accelerationfiltercutoff >= 1.0f & (PacerDeclares.accelerationfiltercutoff * 2.0f) < PacerDeclares.samplerate)
                SmoothDistance(PacerDeclares.samplecount, ref currentdist, PacerDeclares.samplerate, PacerDeclares.accelerationfiltercutoff);

            //for accel calculations:
            sampleinterval = 1.0f / PacerDeclares.samplerate;
            for (Cnt = 0; Cnt <= PacerDeclares.samplecount - 1; Cnt++)
            {
                if (Cnt >= 2 & Cnt <= PacerDeclares.samplecount - 3)
                {
                    // For interior samples, v1 and dv are central-difference velocities at Cnt-1
                    // and Cnt+1, and their difference over 2*dt gives (d[c+2] - 2*d[c] + d[c-2]) /
                    // (4*dt²). For d = 0, 1, 4, 9, 16 with dt = 1, the value at c = 2 is (16 - 8 +
                    // 0) / 4 = 2.
                    v1 = (float)((currentdist[Cnt] - currentdist[Cnt - 2]) / (sampleinterval * 2.0f));
                    v2 = (float)((currentdist[Cnt + 1] - currentdist[Cnt - 1]) / (sampleinterval * 2.0f));
                    dv = (float)((currentdist[Cnt + 2] - currentdist[Cnt]) / (sampleinterval * 2.0f));
                    deltaV = (dv - v1) / (sampleinterval * 2.0f);
                }
                if (Cnt == 1)
                {
                    // Near each end the missing neighbours are replaced with one-sided
                    // differences, so no index falls outside 0 to samplecount-1.
                    v1 = (float)((currentdist[Cnt] - currentdist[Cnt - 1]) / sampleinterval);
                    v2 = (float)((currentdist[Cnt + 1] - currentdist[Cnt - 1]) / (sampleinterval * 2.0f));
                    dv = (float)((currentdist[Cnt + 2] - currentdist[Cnt]) / (sampleinterval * 2.0f));
                    deltaV = (dv - v1) / (sampleinterval * 2.0f);
                }
                if (Cnt == 0)
                {
                    // At the first sample every difference looks forward only.
                    v1 = (float)((currentdist[Cnt + 1] - currentdist[Cnt]) / sampleinterval);
                    v2 = (float)((currentdist[Cnt + 1] - currentdist[Cnt]) / sampleinterval);
                    dv = (float)((currentdist[Cnt + 2] - currentdist[Cnt + 1]) / sampleinterval);
                    deltaV = (dv - v1) / (sampleinterval * 2.0f);
                }
                if (Cnt == PacerDeclares.samplecount - 1)
                {
                    // At the last sample every difference looks backward only.
                    v1 = (float)((currentdist[Cnt - 1] - currentdist[Cnt - 2]) / sampleinterval);
                    v2 = (float)((currentdist[Cnt] - currentdist[Cnt - 1]) / sampleinterval);
                    dv = (float)((currentdist[Cnt] - currentdist[Cnt - 1]) / sampleinterval);
                    deltaV = (dv - v1) / (sampleinterval * 2.0f);
                }
                if (Cnt == PacerDeclares.samplecount - 2)
                {
                    v1 = (float)((currentdist[Cnt] - currentdist[Cnt - 1]) / sampleinterval);
                    v2 = (float)((currentdist[Cnt + 1] - currentdist[Cnt - 1]) / (sampleinterval * 2.0f));
                    dv = (float)((currentdist[Cnt + 1] - currentdist[Cnt]) / sampleinterval);
                    deltaV = (dv - v1) / (sampleinterval * 2.0f);
                }
                PacerDeclares.acceleration[Cnt] = deltaV;
            }

            for (Cnt = 0; Cnt <= PacerDeclares.samplecount - 1; Cnt++)
            {
                // Rebuilds the distance copy from the raw trace, because the acceleration step may
                // have overwritten it with a differently smoothed version.
                currentdist[Cnt] = PacerDeclares.distance[Cnt] / PacerDeclares.distanceconv;
            }
            if (PacerDeclares.velocityfiltercutoff >= 1.0f & (PacerDeclares.velocityfiltercutoff * 2.0f) < PacerDeclares.samplerate)
                SmoothDistance(PacerDeclares.samplecount, ref currentdist, PacerDeclares.samplerate, PacerDeclares.velocityfiltercutoff);

            sampleinterval = 1.0f / PacerDeclares.samplerate;
            for (Cnt = 0; Cnt <= PacerDeclares.samplecount - 1; Cnt++)
            {
                // Velocity is the central difference over two samples for interior points and a
                // one-sided difference at the two ends. For example, at 200 Hz, distances 1.00 and
                // 1.02 around a sample give 0.02 / 0.01 = 2 per second.
                if (Cnt >= 1 & Cnt <= PacerDeclares.samplecount - 2)
                    v2 = (float)((currentdist[(Cnt + 1)] - currentdist[(Cnt - 1)]) / (sampleinterval * 2.0f));
                if (Cnt == 1)
                    v2 = (float)((currentdist[(Cnt + 1)] - currentdist[(Cnt - 1)]) / (sampleinterval * 2.0f));
                if (Cnt == 0)
                    v2 = (float)((currentdist[(Cnt + 1)] - currentdist[Cnt]) / (sampleinterval * 1.0f));
                if (Cnt == PacerDeclares.samplecount - 1)
                    v2 = (float)((currentdist[Cnt] - currentdist[(Cnt - 1)]) / (sampleinterval * 1.0f));
                // Velocity is scaled by speedconv, while acceleration keeps the unconverted scale.
                PacerDeclares.velocity[Cnt] = v2 * PacerDeclares.speedconv;
            }

            //acceleration for last distance values

            PacerDeclares.acceleration[PacerDeclares.samplecount - 1] = 0.0f;
            // These final entries are cleared after computing, so the zeros replace whatever the
            // edge formulas produced there.
            PacerDeclares.acceleration[PacerDeclares.samplecount - 2] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 3] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 4] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 5] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 6] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 7] = 0.0f;
            PacerDeclares.acceleration[PacerDeclares.samplecount - 8] = 0.0f;
            for (Cnt = 0; Cnt <= PacerDeclares.samplecount - 1; Cnt++)
            {
                // For treadmill type 2, hforce is modelled as acceleration times totalinertia plus
                // friction. Any existing hforce values are replaced for every sample. A sample
                // whose velocity is exactly zero gets zero force, so friction is not reported for
                // a stationary belt.
                if (PacerDeclares.treadmilltype == 2)
                {
                    /*calculate the horizontal force we are pulling, given
                     * the acceleration of the dyno with torque we apply
                     * and the 'natural' parameters of the dyno'*/
                    PacerDeclares.hforce[Cnt] = PacerDeclares.acceleration[Cnt] * PacerDeclares.totalinertia + PacerDeclares.friction;
                    // The power formula divides hforce by forceconv before scaling by powerconv,
                    // so power is computed in the same units for every treadmill type.
                    if (PacerDeclares.velocity[Cnt] == 0.0f)
                        PacerDeclares.hforce[Cnt] = 0.0f;
                }

                //------instantaneous power-----------
                PacerDeclares.power[Cnt] = ((PacerDeclares.velocity[Cnt]) * (PacerDeclares.hforce[Cnt] / PacerDeclares.forceconv)) * PacerDeclares.powerconv;
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        //Sub to change dyno output voltage
        public static void AdjustBrakeSetting(float setting)
        {
            // Maps a 0 to 100 setting linearly onto 0 to 4095 and rounds to the nearest integer.
            // For example, 50 gives 2047.5, which Math.Round takes to the even value 2048.
            XPV7_Support.XPV7_DA_Setting(Convert.ToInt32(Math.Round(4095f * (setting / 100F))));
        }

        //calculates avg speed either over past 1 sec or over all samples
        public static float AverageSpeed()
        {
            // Stores the result in currentspeed as well as returning it. The newest sample is
            // taken to be distance[samplecount].
            float speed;
            float timeelapsed = 1.0f;
            // With more than one second of samples, speed is the distance covered over the last
            // samplerate samples. For example, at 200 Hz with samplecount 1000, it uses
            // distance[1000] - distance[800], divided by distanceconv.
            if (PacerDeclares.samplecount > PacerDeclares.samplerate * timeelapsed)
                speed = (float)((PacerDeclares.distance[PacerDeclares.samplecount] - PacerDeclares.distance[(int)Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * timeelapsed)])
                                / PacerDeclares.distanceconv * 1 / timeelapsed);
            else
            {
                // With less than a second of samples, the whole distance is divided by the elapsed
                // time samplecount / samplerate. When samplecount is 0 the divisor is 0 and the
                // result is not a finite number.
                speed = (float)(((PacerDeclares.distance[PacerDeclares.samplecount] - 0) / PacerDeclares.distanceconv)
                                / (PacerDeclares.samplecount / PacerDeclares.samplerate));
            }
            PacerDeclares.currentspeed = speed * PacerDeclares.speedconv;
            return PacerDeclares.currentspeed;
        }


        //calculates avg horizontal force over either past 1 second or all samples
        public static float AverageHForce()
        {
            // Sums hforce from index samplecount - samplerate*window up to and including
            // samplecount, then divides by samplerate*window. The window is one second, or the
            // elapsed time when less than a second has been recorded.
            float totalhforce = default;
            float timeelapsed = 1.0f;
            if (PacerDeclares.samplecount < PacerDeclares.samplerate * timeelapsed)
                timeelapsed = PacerDeclares.samplecount / PacerDeclares.samplerate;
            // For example, at 200 Hz with samplecount 1000, c runs from 800 to 1000, which is 201
            // values divided by 200.
            for (long c = (int)System.Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * timeelapsed); c <= PacerDeclares.samplecount; c++)
                totalhforce += PacerDeclares.hforce[(int)c];
            return totalhforce / (timeelapsed * PacerDeclares.samplerate);
        }

        //calculates avg power over either past 1 second or all samples
        public static float AveragePower()
        {
            // Same window and summing rule as AverageHForce, applied to the power trace.
            float totalpower = default;
            float timeelapsed = 1.0f;
            if (PacerDeclares.samplecount < PacerDeclares.samplerate * timeelapsed)
                timeelapsed = PacerDeclares.samplecount / PacerDeclares.samplerate;
            for (long c = (int)System.Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * timeelapsed); c <= PacerDeclares.samplecount; c++)
                totalpower += PacerDeclares.power[(int)c];
            return totalpower / (timeelapsed * PacerDeclares.samplerate);
        }

        public static float AverageHR()
        {
            // Uses a five-second window, or the elapsed time when less has been recorded, over the
            // heartrate trace.
            float totalhr = default;
            float timeelapsed = 5.0f;
            if (PacerDeclares.samplecount < PacerDeclares.samplerate * timeelapsed)
                timeelapsed = PacerDeclares.samplecount / PacerDeclares.samplerate;
            for (long c = (int)System.Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * timeelapsed); c <= PacerDeclares.samplecount; c++)
                totalhr += PacerDeclares.heartrate[(int)c];
            // The newest heartrate entry is replaced by the window mean. Later calls therefore
            // average over values that earlier calls already averaged.
            PacerDeclares.heartrate[PacerDeclares.samplecount] = totalhr / (timeelapsed * PacerDeclares.samplerate);
            return totalhr / (timeelapsed * PacerDeclares.samplerate);
        }

        public static void SmoothHeartRate()
        {
            // Skipped when less than ten seconds have been recorded, which guarantees that a full
            // window fits between the edge regions.
            if (((PacerDeclares.samplecount / PacerDeclares.samplerate) < 10))
                return;
            float temp;
            float averagingtime = 5.0f;
            long HRpoints;
            //First half window
            for (long cnt = 0L; cnt <= System.Math.Round(PacerDeclares.samplerate * averagingtime / 2.0f); cnt++)
            {
                // The half window is samplerate*5/2 samples, for example 500 at 200 Hz. Each of
                // the first 501 samples is replaced by the mean of itself and the next 500, which
                // is 501 points.
                HRpoints = 0L;
                temp = 0.0f;
                for (long c = cnt; c <= System.Math.Round(cnt + PacerDeclares.samplerate * averagingtime / 2.0f); c++)
                {
                    temp += PacerDeclares.heartrate[(int)c];
                    HRpoints++;
                }
                PacerDeclares.heartrate[(int)cnt] = temp / HRpoints;
            }

            //Middle
            for (long cnt = (int)System.Math.Round(PacerDeclares.samplerate * averagingtime / 2.0f); cnt <= System.Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * averagingtime / 2.0f); cnt++)
            {
                // Interior samples use a centred window, cnt - 500 through cnt + 500 at 200 Hz.
                // Results are written back as the loop advances, so the left half of each window
                // reads values already smoothed in this call.
                HRpoints = 0L;
                temp = 0.0f;
                for (long c = (int)System.Math.Round(cnt - PacerDeclares.samplerate * averagingtime / 2.0f); c <= System.Math.Round(cnt + PacerDeclares.samplerate * averagingtime / 2.0f); c++)
                {
                    temp += PacerDeclares.heartrate[(int)c];
                    HRpoints++;
                }
                PacerDeclares.heartrate[(int)cnt] = temp / HRpoints;
            }

            //last half window
            for (long cnt = (int)System.Math.Round(PacerDeclares.samplecount - PacerDeclares.samplerate * averagingtime / 2.0f); cnt <= (PacerDeclares.samplecount - 1); cnt++)
            {
                // The final half window averages backward from cnt - 500 to the last sample, so
                // the window never reads past samplecount - 1.
                HRpoints = 0L;
                temp = 0.0f;
                for (long c = (int)System.Math.Round(cnt - PacerDeclares.samplerate * averagingtime / 2.0f); c <= (PacerDeclares.samplecount - 1); c++)
                {
                    temp += PacerDeclares.heartrate[(int)c];
                    HRpoints++;
                }
                PacerDeclares.heartrate[(int)cnt] = temp / HRpoints;
            }
        }

        public static void RealtimeGaitMeasures()
        {
            // Runs for the newest sample, at index samplecount. The flight value set here is kept
            // only during the first five samples, because the later branch replaces it with one
            // derived from the support flags.
            if (PacerDeclares.vforce[PacerDeclares.samplecount] <= 100)
                PacerDeclares.flight = true;            //Stopped walking
            else
            {
                PacerDeclares.flight = false;
            }
            //keep the peak of each force channel
            if (PacerDeclares.vforce[PacerDeclares.samplecount] > peakvforce)
                peakvforce = PacerDeclares.vforce[PacerDeclares.samplecount];
            // These peaks feed the toe-off tests and the vertical-force asymmetry computed below.
            if (PacerDeclares.vforce1[PacerDeclares.samplecount] > peakvforce1)
                peakvforce1 = PacerDeclares.vforce1[PacerDeclares.samplecount];
            if (PacerDeclares.vforce2[PacerDeclares.samplecount] > peakvforce2)
                peakvforce2 = PacerDeclares.vforce2[PacerDeclares.samplecount];
            if (PacerDeclares.vforce3[PacerDeclares.samplecount] > peakvforce3)
                peakvforce3 = PacerDeclares.vforce3[PacerDeclares.samplecount];
            if (PacerDeclares.vforce4[PacerDeclares.samplecount] > peakvforce4)
                peakvforce4 = PacerDeclares.vforce4[PacerDeclares.samplecount];

            // These locals start at zero on every call. A contact time or peak therefore only
            // counts on the call where the matching events exist or were committed.
            long leftcontact = 0L;
            long rightcontact = 0L;
            float leftpeakvforce = 0f;
            float rightpeakvforce = 0f;

            //     by definition of state, we'll have to have at least a few samples before determining that stepping occurs
            if (PacerDeclares.samplecount <= 5)
            {
                // During the first samples, all step counts, peaks and event indices are cleared
                // so that a new recording starts from zero. prevrightstep, lastdoublesupport and
                // the step lengths are not cleared here.
                PacerDeclares.leftsteps = 0f;
                PacerDeclares.rightsteps = 0f;
                peakvforce = 0f;
                peakvforce1 = 0f;
                peakvforce2 = 0f;
                peakvforce3 = 0f;
                peakvforce4 = 0f;
                PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.stepsreset = 0;
                PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.totalsteps = 0;
                PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.prevtotalsteps = 0;
                leftstepsample = 0L;
                lefttoeoffsample = 0L;
                rightstepsample = 0L;
                righttoeoffsample = 0L;
                lastleftstep = 0L;
                lastrightstep = 0L;
                lastlefttoeoff = 0L;
                lastrighttoeoff = 0L;
            }
            else
            {
                // right step
                if ((PacerDeclares.vforce3[PacerDeclares.samplecount - 3] - PacerDeclares.vforce3[PacerDeclares.samplecount - 5] > 30f)
                    & (PacerDeclares.vforce3[PacerDeclares.samplecount] - PacerDeclares.vforce3[PacerDeclares.samplecount - 2]
                    > PacerDeclares.vforce3[PacerDeclares.samplecount - 1] - PacerDeclares.vforce3[PacerDeclares.samplecount - 3])
                    & (PacerDeclares.vforce3[PacerDeclares.samplecount - 3] - PacerDeclares.vforce3[PacerDeclares.samplecount - 5]
                    > (PacerDeclares.vforce3[PacerDeclares.samplecount - 4] - PacerDeclares.vforce3[PacerDeclares.samplecount - 6]) * 2f)
                    & PacerDeclares.vforce3[PacerDeclares.samplecount] > PacerDeclares.vforce2[PacerDeclares.samplecount])
                {
                    // A right step is detected from channel 3 of the vertical force. It needs a
                    // rise of more than 30 from samplecount-5 to samplecount-3, a newest
                    // two-sample rise larger than the one before it, a rise at samplecount-3 more
                    // than twice the rise one sample earlier, and channel 3 above channel 2 now.
                    // The strike is then dated at samplecount-4, and it is accepted only if that
                    // is more than 0.2 s after both last steps, which is 40 samples at 200 Hz.
                    if ((PacerDeclares.samplecount - 4 - lastrightstep) / PacerDeclares.samplerate > 0.2 & (PacerDeclares.samplecount - 4 - lastleftstep) / PacerDeclares.samplerate > 0.2)
                        rightstepsample = PacerDeclares.samplecount - 4;
                }
                // left step
                if ((PacerDeclares.vforce2[PacerDeclares.samplecount - 3] - PacerDeclares.vforce2[PacerDeclares.samplecount - 5] > 30f)
                    & (PacerDeclares.vforce2[PacerDeclares.samplecount] - PacerDeclares.vforce2[PacerDeclares.samplecount - 2]
                    > PacerDeclares.vforce2[PacerDeclares.samplecount - 1] - PacerDeclares.vforce2[PacerDeclares.samplecount - 3])
                    & (PacerDeclares.vforce2[PacerDeclares.samplecount - 3] - PacerDeclares.vforce2[PacerDeclares.samplecount - 5]
                    > (PacerDeclares.vforce2[PacerDeclares.samplecount - 4] - PacerDeclares.vforce2[PacerDeclares.samplecount - 6]) * 2f)
                    & PacerDeclares.vforce2[PacerDeclares.samplecount] > PacerDeclares.vforce3[PacerDeclares.samplecount])
                {
                    // Mirror of the right-step test on channel 2, requiring channel 2 to be above
                    // channel 3. The same 0.2 s spacing from both feet applies.
                    if ((PacerDeclares.samplecount - 4 - lastleftstep) / PacerDeclares.samplerate > 0.2 & (PacerDeclares.samplecount - 4 - lastrightstep) / PacerDeclares.samplerate > 0.2)
                        leftstepsample = PacerDeclares.samplecount - 4;
                }

                //right toe off
                if ((System.Math.Abs((PacerDeclares.vforce4[PacerDeclares.samplecount] - PacerDeclares.vforce4[PacerDeclares.samplecount - 2]) * 3f) < Math.Abs(PacerDeclares.vforce4[PacerDeclares.samplecount - 1] - PacerDeclares.vforce4[PacerDeclares.samplecount - 3]))
                    & (PacerDeclares.vforce4[PacerDeclares.samplecount - 1] - PacerDeclares.vforce4[PacerDeclares.samplecount - 3] < -10f)
                    & peakvforce3 > peakvforce2)
                {
                    // A right toe-off needs channel 4 to drop by more than 10 over the two samples
                    // ending at samplecount-1, with the newest two-sample change less than a third
                    // of that drop. It also needs peakvforce3 to exceed peakvforce2 since the last
                    // step. The event is dated at samplecount-1 and needs more than 0.5 s since
                    // the previous right toe-off.
                    if ((PacerDeclares.samplecount - lastrighttoeoff) / PacerDeclares.samplerate > 0.5)
                        righttoeoffsample = PacerDeclares.samplecount - 1;
                }
                //left toe off
                if ((System.Math.Abs((PacerDeclares.vforce1[PacerDeclares.samplecount] - PacerDeclares.vforce1[PacerDeclares.samplecount - 2]) * 3f) < Math.Abs(PacerDeclares.vforce1[PacerDeclares.samplecount - 1] - PacerDeclares.vforce1[PacerDeclares.samplecount - 3]))
                    & (PacerDeclares.vforce1[PacerDeclares.samplecount - 1] - PacerDeclares.vforce1[PacerDeclares.samplecount - 3] < -10f)
                    & peakvforce2 > peakvforce3)
                {
                    // Mirror test on channel 1 for the left foot, requiring the channel 2 peak to
                    // exceed the channel 3 peak.
                    if ((PacerDeclares.samplecount - lastlefttoeoff) / PacerDeclares.samplerate > 0.5)
                        lefttoeoffsample = PacerDeclares.samplecount - 1;
                }

                // A candidate newer than the last committed step starts right support, counts the
                // step and appends its time in seconds to the label. For example, sample 1234 at
                // 200 Hz is shown as 6.170.
                if (rightstepsample > lastrightstep)
                {
                    PacerDeclares.rightsupport = true;
                    PacerDeclares.rightsteps = PacerDeclares.rightsteps + 1;
                    prevrightstep = lastrightstep;
                    lastrightstep = rightstepsample;
                    PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text = (PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text + Strings.Format((rightstepsample / PacerDeclares.samplerate), "0.000") + "\r\n");
                    // The whole accumulated label text is copied to the clipboard on every
                    // committed step.
                    Clipboard.SetText(PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text);
                    // The channel 2 and 3 peaks are cleared so that the next toe-off test compares
                    // only peaks reached since this step.
                    peakvforce3 = 0.0f;
                    peakvforce2 = 0.0f;
                }
                if (leftstepsample > lastleftstep)
                {
                    PacerDeclares.leftsupport = true;
                    PacerDeclares.leftsteps = PacerDeclares.leftsteps + 1;
                    lastleftstep = leftstepsample;
                    PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text = (PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text + Strings.Format((leftstepsample / PacerDeclares.samplerate), "0.000") + "\r\n");
                    Clipboard.SetText(PacerPerformanceSystem.My.MyProject.Forms.RealTimeGait.LabelValues.Text);
                    peakvforce3 = 0.0f;
                    peakvforce2 = 0.0f;
                }

                // A toe-off ends that side's support and captures the peak of the summed channel
                // since the last toe-off, then clears it for the next one.
                if (righttoeoffsample > lastrighttoeoff)
                {
                    PacerDeclares.rightsupport = false;
                    rightpeakvforce = peakvforce;
                    peakvforce = 0.0f;
                    lastrighttoeoff = righttoeoffsample;
                }
                if (lefttoeoffsample > lastlefttoeoff)
                {
                    PacerDeclares.leftsupport = false;
                    leftpeakvforce = peakvforce;
                    peakvforce = 0.0f;
                    lastlefttoeoff = lefttoeoffsample;
                }

                // Double support holds while both support flags are set. Its latest sample index
                // drives RTWalk.
                if (PacerDeclares.leftsupport & PacerDeclares.rightsupport)
                {
                    PacerDeclares.doublesupport = true;
                    lastdoublesupport = PacerDeclares.samplecount;
                }
                else
                {
                    PacerDeclares.doublesupport = false;
                }
                // RTWalk turns false once more than 2 s have passed without double support, which
                // is 400 samples at 200 Hz.
                if ((PacerDeclares.samplecount - lastdoublesupport) / PacerDeclares.samplerate > 2)
                    PacerDeclares.RTWalk = false;
                else
                {
                    PacerDeclares.RTWalk = true;
                }
                /////condition of IF: the support phase has been ended
                if (PacerDeclares.leftsupport == false & PacerDeclares.rightsupport == false)
                    PacerDeclares.flight = true;
                else
                {
                    PacerDeclares.flight = false;
                }

                // Contact time is toe-off minus heel strike, taken only when the toe-off is later.
                // Otherwise the local stays 0.
                if ((righttoeoffsample - rightstepsample) > 0)
                    rightcontact = righttoeoffsample - rightstepsample;
                if ((lefttoeoffsample - leftstepsample) > 0)
                    leftcontact = lefttoeoffsample - leftstepsample;
                // Contact asymmetry is expressed relative to the right side. For example, right
                // 120 and left 108 samples give (120 - 108) / 120 * 100 = 10.
                if (rightcontact != 0L)
                    PacerDeclares.RTContactTimePerc = (float)((((double)(rightcontact - leftcontact) / rightcontact) * 100.0));
                // Peak-force asymmetry is updated only on a call that committed a right toe-off,
                // because rightpeakvforce is otherwise 0. It uses whatever leftpeakvforce holds on
                // that same call.
                if (!(rightpeakvforce == 0))
                    PacerDeclares.RTVForcePerc = ((rightpeakvforce - leftpeakvforce) / rightpeakvforce) * 100f;
                // Each step length is the belt distance between the later strike and the other
                // foot's strike before it. Only the side whose strike is newer is updated.
                if (leftstepsample > rightstepsample)
                    leftsteplength = (PacerDeclares.distance[(int)leftstepsample] - PacerDeclares.distance[(int)rightstepsample]);
                if (rightstepsample > leftstepsample)
                    rightsteplength = (PacerDeclares.distance[(int)rightstepsample] - PacerDeclares.distance[(int)leftstepsample]);
                PacerDeclares.RTStrideLength = (leftsteplength + rightsteplength) / 2f;
                // Stride frequency is samplerate divided by the samples between the last two right
                // strikes. For example, 220 samples at 200 Hz gives about 0.909 per second. Equal
                // indices give a float division by zero.
                if (PacerDeclares.samplerate != 0f)
                    PacerDeclares.RTStrideFrequency = (1f / ((rightstepsample - prevrightstep) / PacerDeclares.samplerate));
                
                // Step-length asymmetry is expressed relative to the left step length. It is
                // skipped while that length is 0.
                if (!(leftsteplength == 0))
                    PacerDeclares.RTStrideLengthPerc = ((leftsteplength - rightsteplength) / leftsteplength) * 100f;
            }
        }

        public static void GaitMeasures()
        {
            // Recomputes centre of pressure for the whole recording and then fills the per-step
            // arrays. Entries 0 to 9999 are cleared first, so those arrays need at least 10000
            // elements and results from an earlier run never remain.
            long samples;
            samples = 0;
            do
            {
                PacerDeclares.steptimes[(int)samples] = 0f;
                PacerDeclares.steprate[(int)samples] = 0f;
                PacerDeclares.steplength[(int)samples] = 0f;
                PacerDeclares.stepavgvforce[(int)samples] = 0f;
                PacerDeclares.stepavghforce[(int)samples] = 0f;
                PacerDeclares.stepwork[(int)samples] = 0f;
                PacerDeclares.stepavgpower[(int)samples] = 0f;
                PacerDeclares.rightleg[(int)samples] = false;
                samples++;
            } while (!(samples > 9999L));
            // stepcount is reset before detection. Each detected step increments it, so step data
            // starts at index 1.
            PacerDeclares.stepcount = 0;
            long p;
            int a;
            int i;
            int method;
            bool up = false;
            float meanML = default;
            float meanAP = default;
            //measure COP and center it if optioned:
            // COP = ((Fz3 + Fz2) - (Fz4 + Fz1)) / Fz * LFP/2
            for (p = 1; p <= PacerDeclares.samplecount; p++)
            {
                // Centre of pressure is computed only where the total vertical force is nonzero
                // and at least vforcethreshold. Elsewhere it is set to 0, which avoids dividing by
                // a small or zero load. Index 0 is never written.
                if (PacerDeclares.vforce[(int)p] != 0 & PacerDeclares.vforce[(int)p] >= PacerDeclares.vforcethreshold)
                {
                    // Anterior-posterior position is the front-minus-back force share times half
                    // the plate length. For example, F1 = F4 = 100 and F2 = F3 = 300 with F = 800
                    // give (600 - 200) / 800 = 0.5, which is a quarter of the plate length from
                    // centre.
                    PacerDeclares.COPap[(int)p] = (PacerDeclares.vforce2[(int)p] + PacerDeclares.vforce3[(int)p] - (PacerDeclares.vforce1[(int)p] + PacerDeclares.vforce4[(int)p])) / PacerDeclares.vforce[(int)p] * (PacerDeclares.platelength / 2f);
                    PacerDeclares.COPml[(int)p] = (PacerDeclares.vforce3[(int)p] + PacerDeclares.vforce4[(int)p] - (PacerDeclares.vforce1[(int)p] + PacerDeclares.vforce2[(int)p])) / PacerDeclares.vforce[(int)p] * (PacerDeclares.platewidth / 2f);
                }
                else
                {
                    PacerDeclares.COPap[(int)p] = 0;
                    PacerDeclares.COPml[(int)p] = 0;
                }
            }
            //----------COP filter------
            if (PacerDeclares.COPfiltercutoff >= 1f & PacerDeclares.COPfiltercutoff <= PacerDeclares.samplerate / 2f)
            {
                // Both axes are filtered with the same cutoff, and only when it lies between 1 and
                // half the sample rate.
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.COPap, PacerDeclares.samplerate, PacerDeclares.COPfiltercutoff);
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.COPml, PacerDeclares.samplerate, PacerDeclares.COPfiltercutoff);
            }
            //------------------------
            //center data:
            if (PacerDeclares.CenterCOP == true)
            {
                // Centring subtracts the mean over samples 1 to samplecount from each axis, so the
                // trace is expressed relative to the average position.
                for (p = 1; p <= PacerDeclares.samplecount; p++)
                {
                    meanAP += PacerDeclares.COPap[(int)p];
                    meanML += PacerDeclares.COPml[(int)p];
                }
                meanAP = meanAP / PacerDeclares.samplecount;
                meanML = meanML / PacerDeclares.samplecount;
                for (p = 1; p <= PacerDeclares.samplecount; p++)
                {
                    PacerDeclares.COPap[(int)p] = PacerDeclares.COPap[(int)p] - meanAP;
                    PacerDeclares.COPml[(int)p] = PacerDeclares.COPml[(int)p] - meanML;
                }
            }
            // Step detection is skipped for a low datarate or 20 samples or fewer, leaving
            // stepcount at 0. The centre-of-pressure traces above are still filled.
            if (PacerDeclares.datarate < 20.0f)
                return; //was 20
            if (PacerDeclares.samplecount <= 20)
                return;
            // a is the sample of the previous accepted step. Starting it at 1 makes the first
            // step's comparisons use sample 1.
            a = 1;
            method = 1;
            switch (method)
            {
                case 1:
                    {
                        // Determine steps according method 1
                        // Add 10 to the start point, so we don't look back over the end of the dataset
                        for (p = 11; p <= PacerDeclares.samplecount - 5; p++)
                        {
                            // Detection is armed when the anterior-posterior trace was at or below
                            // 0 ten samples back, is above 0 now, and is still above 0 five
                            // samples ahead. Starting at p = 11 keeps p - 10 at index 1 or more.
                            if (PacerDeclares.COPap[(int)(p - 10)] <= 0 & PacerDeclares.COPap[(int)p] > 0 & PacerDeclares.COPap[(int)(p + 5)] > 0)
                                up = true;
                            // While armed, a local maximum counts as a step when it is above both
                            // neighbours, above the value samplerate/20 samples earlier (10 at 200
                            // Hz) and above the value 5 samples later, is at least a third of the
                            // value at the previous step, and comes more than 20 samples after it.
                            if (up == true) if (PacerDeclares.COPap[(int)(p - 1)] < PacerDeclares.COPap[(int)p] & PacerDeclares.COPap[(int)p] > PacerDeclares.COPap[(int)(p + 1)]
                                & PacerDeclares.COPap[(int)p] > PacerDeclares.COPap[(int)System.Math.Round(p - PacerDeclares.samplerate / 20)] & PacerDeclares.COPap[(int)p] > PacerDeclares.COPap[(int)(p + 5)])
                                    if (PacerDeclares.COPap[(int)p] >= PacerDeclares.COPap[a] / 3 & p - a > 20)
                                    {
                                        up = false;
                                        PacerDeclares.stepcount = PacerDeclares.stepcount + 1;
                                        // Detection stops once stepcount reaches 9999, which keeps
                                        // the index within the cleared range.
                                        if (!(PacerDeclares.stepcount < 9999))
                                            return;
                                        PacerDeclares.steptimes[PacerDeclares.stepcount] = PacerDeclares.timepoint[(int)p];
                                        // The first step has no predecessor, so its rate is 1 over
                                        // its own time and its length is the whole distance so
                                        // far.
                                        if (PacerDeclares.stepcount == 1)     // fist step
                                        {
                                            PacerDeclares.steprate[PacerDeclares.stepcount] = 1 / PacerDeclares.steptimes[1];
                                            PacerDeclares.steplength[PacerDeclares.stepcount] = PacerDeclares.distance[(int)p];
                                        }
                                        else
                                        {
                                            PacerDeclares.steprate[PacerDeclares.stepcount] = 1 / (PacerDeclares.steptimes[PacerDeclares.stepcount] - PacerDeclares.steptimes[PacerDeclares.stepcount - 1]);
                                            PacerDeclares.steplength[PacerDeclares.stepcount] = PacerDeclares.distance[(int)p] - PacerDeclares.distance[a];
                                        }
                                        // The side is chosen by comparing the medio-lateral
                                        // position with that at the previous step: a larger value
                                        // marks a right step.
                                        if (PacerDeclares.COPml[(int)p] > PacerDeclares.COPml[a])
                                            PacerDeclares.rightleg[PacerDeclares.stepcount] = true;
                                        else
                                        {
                                            PacerDeclares.rightleg[PacerDeclares.stepcount] = false;
                                        }
                                        // When a step has the same side as the previous one but a
                                        // different side from the step two back, it is given the
                                        // step-two-back side. For example, R, L, L becomes R, L,
                                        // R, which restores alternation.
                                        if (PacerDeclares.stepcount > 2)
                                            if (PacerDeclares.rightleg[PacerDeclares.stepcount] == PacerDeclares.rightleg[PacerDeclares.stepcount - 1])
                                                if (!(PacerDeclares.rightleg[PacerDeclares.stepcount] == PacerDeclares.rightleg[PacerDeclares.stepcount - 2]))
                                                    PacerDeclares.rightleg[PacerDeclares.stepcount] = PacerDeclares.rightleg[PacerDeclares.stepcount - 2];
                                        // Samples a through p inclusive are summed into index
                                        // stepcount - 1, so values for the interval ending at this
                                        // step are stored one index below its time. The work
                                        // differences telescope to work[p] - work[a-1].
                                        for (i = a; i <= p; i++)
                                        {
                                            PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] + PacerDeclares.vforce[i];
                                            PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] + PacerDeclares.hforce[i];
                                            PacerDeclares.stepwork[PacerDeclares.stepcount - 1] = PacerDeclares.stepwork[PacerDeclares.stepcount - 1] + PacerDeclares.work[i] - PacerDeclares.work[i - 1];
                                            PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] + PacerDeclares.power[i];
                                        }
                                        // The sums cover p - a + 1 samples but are divided by p -
                                        // a, which is always more than 20 here.
                                        PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] / (p - a);
                                        PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] / (p - a);
                                        PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] / (p - a);
                                        // The current peak becomes the reference for the spacing
                                        // and one-third tests of the next step.
                                        a = (int)p;
                                    }
                        }
                        break;
                    }

                case 2:
                    {
                        // Method 2
                        bool FXDown = false;
                        bool FXUp = false;
                        for (p = 1; p <= PacerDeclares.samplecount - 1; p++)
                        {
                            if (PacerDeclares.vforce[(int)(p - 1)] < PacerDeclares.flightthreshold & PacerDeclares.vforce[(int)p] <= PacerDeclares.flightthreshold)
                                FXDown = true;
                            if (PacerDeclares.vforce[(int)(p - 1)] >= PacerDeclares.flightthreshold & PacerDeclares.vforce[(int)p] < PacerDeclares.flightthreshold)
                                FXUp = true;
                            if (FXDown)
                            {
                                if (PacerDeclares.COPap[(int)p] >= PacerDeclares.COPap[a] / 3 & p - a > 20)
                                {
                                    up = false;
                                    PacerDeclares.stepcount = PacerDeclares.stepcount + 1;
                                    if (!(PacerDeclares.stepcount < 9999))
                                        return;
                                    PacerDeclares.steptimes[PacerDeclares.stepcount] = PacerDeclares.timepoint[(int)p];
                                    if (PacerDeclares.stepcount == 1)     // fist step
                                    {
                                        PacerDeclares.steprate[PacerDeclares.stepcount] = 1 / PacerDeclares.steptimes[1];
                                        PacerDeclares.steplength[PacerDeclares.stepcount] = PacerDeclares.distance[(int)p];
                                    }
                                    else
                                    {
                                        PacerDeclares.steprate[PacerDeclares.stepcount] = 1 / (PacerDeclares.steptimes[PacerDeclares.stepcount] - PacerDeclares.steptimes[PacerDeclares.stepcount - 1]);
                                        PacerDeclares.steplength[PacerDeclares.stepcount] = PacerDeclares.distance[(int)p] - PacerDeclares.distance[a];
                                    }
                                    if (PacerDeclares.COPml[(int)p] > PacerDeclares.COPml[a])
                                        PacerDeclares.rightleg[PacerDeclares.stepcount] = true;
                                    else
                                    {
                                        PacerDeclares.rightleg[PacerDeclares.stepcount] = false;
                                    }
                                    if (PacerDeclares.stepcount > 2)
                                        if (PacerDeclares.rightleg[PacerDeclares.stepcount] == PacerDeclares.rightleg[PacerDeclares.stepcount - 1])
                                            if (!(PacerDeclares.rightleg[PacerDeclares.stepcount] == PacerDeclares.rightleg[PacerDeclares.stepcount - 2]))
                                                PacerDeclares.rightleg[PacerDeclares.stepcount] = PacerDeclares.rightleg[PacerDeclares.stepcount - 2];
                                    for (i = a; i <= p; i++)
                                    {
                                        PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] + PacerDeclares.vforce[i];
                                        PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] + PacerDeclares.hforce[i];
                                        PacerDeclares.stepwork[PacerDeclares.stepcount - 1] = PacerDeclares.stepwork[PacerDeclares.stepcount - 1] + PacerDeclares.work[i] - PacerDeclares.work[i - 1];
                                        PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] + PacerDeclares.power[i];
                                    }
                                    PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgvforce[PacerDeclares.stepcount - 1] / (p - a);
                                    PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] = PacerDeclares.stepavghforce[PacerDeclares.stepcount - 1] / (p - a);
                                    PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] = PacerDeclares.stepavgpower[PacerDeclares.stepcount - 1] / (p - a);
                                    a = (int)p;
                                }
                            }
                        }

                        break;
                    }

            }
        }

        public static string TrimPathFromFileName(string fullname)
        {
            // Returns the text after the last backslash. For example, "C:\data\run1.txt" has its
            // last backslash at index 7, so Mid starts at position 9 and returns "run1.txt". With
            // no backslash the start is 1 and the whole name is returned. Mid clips the oversized
            // length argument.
            return Strings.Mid(fullname, (fullname.LastIndexOf(@"\")) + 2, fullname.Length - (fullname.LastIndexOf(@"\")) + 1);
        }

        public static void ParseUnitsFromDataFile(string units)
        {
            // Takes space-separated unit names in the order time, distance, speed, force, work and
            // power, and trims each one. The power name must be followed by a further token: with
            // only six tokens IndexOf returns -1 at the power step and Substring throws.
            PacerDeclares.timeunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));

            PacerDeclares.distanceunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));

            PacerDeclares.speedunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));

            PacerDeclares.forceunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));

            PacerDeclares.workunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));

            PacerDeclares.powerunits = Strings.Trim(units.Substring(0, units.IndexOf(" ")));
            units = Strings.Trim(units.Substring(units.IndexOf(" "), units.Length - units.IndexOf(" ")));
        }

        public static void SmoothDataSets()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Each force channel is filtered only when its cutoff lies between 1 and half the
            // sample rate. A cutoff exactly at half the rate passes this check, and Smooth then
            // lowers it by 1 and shows a message.
            if (PacerDeclares.vforcefiltercutoff >= 1 & PacerDeclares.vforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.vforce, PacerDeclares.samplerate, PacerDeclares.vforcefiltercutoff);
            if (PacerDeclares.vforcefiltercutoff >= 1 & PacerDeclares.vforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.vforce1, PacerDeclares.samplerate, PacerDeclares.vforcefiltercutoff);
            if (PacerDeclares.vforcefiltercutoff >= 1 & PacerDeclares.vforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.vforce2, PacerDeclares.samplerate, PacerDeclares.vforcefiltercutoff);
            if (PacerDeclares.vforcefiltercutoff >= 1 & PacerDeclares.vforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.vforce3, PacerDeclares.samplerate, PacerDeclares.vforcefiltercutoff);
            if (PacerDeclares.vforcefiltercutoff >= 1 & PacerDeclares.vforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.vforce4, PacerDeclares.samplerate, PacerDeclares.vforcefiltercutoff);
            if (PacerDeclares.hforcefiltercutoff >= 1 & PacerDeclares.hforcefiltercutoff <= PacerDeclares.samplerate / 2)
                Smooth(PacerDeclares.samplecount, ref PacerDeclares.hforce, PacerDeclares.samplerate, PacerDeclares.hforcefiltercutoff);


            // Heart rate is always smoothed, subject only to the ten-second minimum inside
            // SmoothHeartRate.
            SmoothHeartRate();

            System.Windows.Forms.Cursor.Current = Cursors.Arrow;
        }

        public static void CalculateCurve3Data()
        {
            // Differentiate runs first because it can rewrite hforce, which the work calculation
            // multiplies.
            Differentiate();
            CalculateCurve3Work();
        }

        public static void CalculateCurve3Work()
        {
            // The first entry uses the signed force times the whole distance so far. Later entries
            // use the absolute force times the distance covered since the previous sample, so
            // work[x] is a per-sample increment. Index 0 is not written.
            PacerDeclares.work[1] = PacerDeclares.hforce[1] * PacerDeclares.distance[1];
            int x;
            int lastsample = PacerDeclares.samplecount;
            for (x = 2; x <= lastsample; x++)
                PacerDeclares.work[x] = System.Math.Abs(PacerDeclares.hforce[x]) * (PacerDeclares.distance[x] - PacerDeclares.distance[x - 1]);
        }
        //Calculate a polynomial based on the points
        public static double F(List<double> coeffs, double x)
        {
            // Coefficients are in ascending powers, and pow holds x to the i-th power. For
            // example, coefficients [1, 2, 3] at x = 2 give 1 + 4 + 12 = 17. An empty list gives
            // 0.
            double sum = 0;
            double pow = 1;

            for (int i = 0; i <= coeffs.Count - 1; i++)
            {
                sum += (pow * coeffs[i]);
                pow *= x;
            }
            return sum;
        }

        public static double ErrorSquared(List<PointF> points, List<double> coeffs)
        {
            // Sum of squared vertical residuals between each point and the polynomial. An empty
            // list gives 0.
            double sum = default, err;

            foreach (var point in points)
            {
                err = point.Y - F(coeffs, point.X);
                sum += (err * err);
            }
            return sum;
        }

        public static List<double> FindPolynomialLeastSquaresFit(List<PointF> points, int degree)
        {
            // Builds the normal equations for a polynomial of the given degree. Row r, column c
            // holds the sum of x^(r+c), and the last column holds the sum of x^r·y. Both sides are
            // negated, which leaves the solution unchanged. The coefficients are returned in
            // ascending powers, so they can be passed straight to F.
            List<double> coeffs = default;
            // Allocate the matrix and vector.
            double[,] matrix = new double[degree + 1, degree + 1 + 1];
            double[] results;
            for (int row = 0; row <= degree; row++)
            {
                // Build the Nth matrix row.
                // Calculate the RHS value.
                matrix[row, degree + 1] = 0;
                // For example, a degree-1 fit to (0,1) and (1,3) gives rows [-2, -1 | -4] and [-1,
                // -1 | -3]. These solve to 1 and 2, meaning y = 1 + 2x.
                foreach (PointF pt in points)
                    matrix[row, degree + 1] -= System.Math.Pow(pt.X, row) * pt.Y;

                // Calculate the matrix values.
                for (int col = 0; col <= degree; col++)
                {
                    // Fewer than degree + 1 distinct X values make the matrix singular, and
                    // GaussianElimination then throws.
                    matrix[row, col] = 0;
                    foreach (PointF pt in points)
                        matrix[row, col] -= System.Math.Pow(pt.X, col + row);
                }
            }
            // The solver rewrites the matrix in place. It is not used again after this call.
            results = GaussianElimination(matrix);
            coeffs = new List<double>(results);
            return coeffs;
        }

        //Solve a system of linear equations.
        // Given an array of coefficients of this form:
        //   [ a b c d]
        //   [ e f g h]
        //   [ i j k m]
        //   [ n p q r]
        // Solve for the values of x, y, z, and w.
        private static double[] GaussianElimination(double[,] coeffs)
        {
            // Reduces the augmented matrix in place to the identity, clearing each pivot column
            // both above and below the pivot, so the last column ends up holding the solution
            // directly. There are max_row + 1 unknowns, and max_col is the right-hand-side column.
            int max_row = coeffs.GetUpperBound(0);
            int max_col = coeffs.GetUpperBound(1);
            double[] results;
            // Use Gaussian elimination to convert the array into upper triangular form.
            // Start with the leftmost column.
            for (int col = 0; col <= max_row; col++)
            {
                // Make sure the pivot entry is not 0.
                if (coeffs[col, col] == 0d)
                {
                    // Swap with a lower row.
                    // We know eventually there will be a nonzero entry
                    // because the array is supposed to be invertible.
                    for (int row = col + 1; row <= max_row; row++)
                    {
                        // A row swap happens only when the pivot is exactly zero. The first lower
                        // row with a nonzero entry in this column is swapped in.
                        if (!(coeffs[row, col] == 0d))
                        {
                            // Swap these rows.
                            for (int i = col; i <= max_col; i++)
                            {
                                double tmp = coeffs[col, i];
                                coeffs[col, i] = coeffs[row, i];
                                coeffs[row, i] = tmp;
                            }
                            break;
                        }
                    }
                }

                // Get the pivot value.
                double pivot = coeffs[col, col];
                // A column with no nonzero entry on or below the diagonal means there is no unique
                // solution, and the method throws ArithmeticException.
                if (pivot == 0d)
                    // Still 0, the array is not invertible.
                    throw new ArithmeticException(string.Format("There is no unique solution for these points.", coeffs.GetUpperBound(0) - 1));

                // Scale the pivot row.
                for (int col_num = col; col_num <= max_col; col_num++)
                    coeffs[col, col_num] /= pivot;

                // Clear the other entries in this column.
                for (int row = 0; row <= max_row; row++)
                {
                    // Subtracting factor times the scaled pivot row zeroes this column in every
                    // other row, leaving the pivot row with 1 on the diagonal.
                    if (row != col)
                    {
                        // Get the factor we will multiply by.
                        double factor = coeffs[row, col];

                        // Subtract from this row.
                        for (int col_num = 0; col_num <= max_col; col_num++)
                            coeffs[row, col_num] -= coeffs[col, col_num] * factor;
                    }
                }
            }

            // Create the results array.
            results = new double[max_row + 1];
            // After full reduction each row reads 1·x_row = value, so the last column is copied
            // out as the result.
            for (int row = 0; row <= max_row; row++)
                results[row] = coeffs[row, max_col];
            return results;
        }
    }
}
