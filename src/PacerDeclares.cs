namespace PacerPerformanceSystem
{
    /// <summary>
    /// The program's shared state. The sample arrays hold XPV7_Support.ArraySize + 1 entries and
    /// are filled from index 2 by the acquisition (index 1 is never filled); the step arrays hold
    /// 10000.
    /// </summary>
    internal static class PacerDeclares
    {
        private const int SampleArrayLength = XPV7_Support.ArraySize + 1;
        private const int StepArrayLength = 10000;

        //files and folders
        public static string PPSPublicFolder = "";
        public static string configfile = "";
        public static string programfile = "";

        //sampling and calibration
        public static float samplerate = 200;
        public static int samplecount;
        public static int Samples;
        public static float datarate;
        public static float distancecalibration = 0.02f;
        public static float hforcecal = 0.001f;
        public static float hforceoffset;
        public static float vforcecal = 0.001f;
        public static float vforceoffset;
        public static float vforceoffset1;
        public static float vforceoffset2;
        public static float vforceoffset3;
        public static float vforceoffset4;
        public static float loadcell1 = 1;
        public static float loadcell2 = 1;
        public static float loadcell3 = 1;
        public static float loadcell4 = 1;
        public static float friction = 35;
        public static float totalinertia = 34;
        public static short treadmilltype = 1;
        //calibration mode of the next recording: 0 a test, 1 to 6 the calibration runs of CalZero
        public static int calmode;
        public static float ADHForce1;
        public static float ADHForce2;
        public static float ADVForce1;
        public static float ADVForce2;

        //units: the default units are SI, so every conversion factor is 1
        public static string timeunits = "seconds";
        public static string distanceunits = "meters";
        public static string speedunits = "meters/second";
        public static string forceunits = "Newtons";
        public static string workunits = "joules";
        public static string powerunits = "Watts";
        public static float distanceconv = 1;
        public static float speedconv = 1;
        public static float forceconv = 1;
        public static float powerconv = 1;

        //options
        public static bool countinstage = true;
        public static bool showrealtime;
        public static float splitdistance = 10;
        public static bool demo;
        public static bool pacerloaded;
        public static bool CenterCOP;

        //data analysis
        public static float velocityfiltercutoff = 4;
        public static float distancefiltercutoff;
        public static float accelerationfiltercutoff;
        public static float vforcefiltercutoff;
        public static float hforcefiltercutoff;
        public static float COPfiltercutoff;

        //force plate: length and width in metres, thresholds in newtons
        public static float platelength = 1.5f;
        public static float platewidth = 0.5f;
        public static float vforcethreshold = 20;
        public static float flightthreshold = 20;

        //samples
        public static float[] timepoint = new float[SampleArrayLength];
        public static float[] distance = new float[SampleArrayLength];
        public static float[] velocity = new float[SampleArrayLength];
        public static float[] acceleration = new float[SampleArrayLength];
        public static float[] power = new float[SampleArrayLength];
        public static float[] work = new float[SampleArrayLength];
        public static float[] hforce = new float[SampleArrayLength];
        public static float[] vforce = new float[SampleArrayLength];
        public static float[] vforce1 = new float[SampleArrayLength];
        public static float[] vforce2 = new float[SampleArrayLength];
        public static float[] vforce3 = new float[SampleArrayLength];
        public static float[] vforce4 = new float[SampleArrayLength];
        public static float[] heartrate = new float[SampleArrayLength];
        public static float[] COPap = new float[SampleArrayLength];
        public static float[] COPml = new float[SampleArrayLength];
        public static float[] pacervelocity = new float[SampleArrayLength];
        public static float[] progvelocity = new float[SampleArrayLength];
        public static float currentspeed;

        //steps
        public static int stepcount;
        public static float[] steptimes = new float[StepArrayLength];
        public static float[] steprate = new float[StepArrayLength];
        public static float[] steplength = new float[StepArrayLength];
        public static float[] stepavgvforce = new float[StepArrayLength];
        public static float[] stepavghforce = new float[StepArrayLength];
        public static float[] stepwork = new float[StepArrayLength];
        public static float[] stepavgpower = new float[StepArrayLength];
        public static bool[] rightleg = new bool[StepArrayLength];

        //real-time gait
        public static float leftsteps;
        public static float rightsteps;
        public static bool leftsupport;
        public static bool rightsupport;
        public static bool doublesupport;
        public static bool flight;
        public static bool RTWalk;
        public static float RTStrideLength;
        public static float RTStrideFrequency;
        public static float RTContactTimePerc;
        public static float RTVForcePerc;
        public static float RTStrideLengthPerc;
    }
}
