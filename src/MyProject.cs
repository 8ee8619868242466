using System.Windows.Forms;

namespace PacerPerformanceSystem.My
{
    /// <summary>
    /// VB's default form instances: each form is made on first use, and again after that window
    /// was closed.
    /// </summary>
    internal static class MyProject
    {
        public static MyForms Forms { get; } = new MyForms();

        internal sealed class MyForms
        {
            private PacerPerformanceSystem.MainForm m_MainForm;
            private PacerPerformanceSystem.RealTimeGait m_RealTimeGait;

            public PacerPerformanceSystem.MainForm MainForm
            {
                get { return Create(ref m_MainForm); }
            }

            public PacerPerformanceSystem.RealTimeGait RealTimeGait
            {
                get { return Create(ref m_RealTimeGait); }
            }

            private static T Create<T>(ref T instance) where T : Form, new()
            {
                if (instance == null || instance.IsDisposed)
                    instance = new T();
                return instance;
            }
        }
    }
}
