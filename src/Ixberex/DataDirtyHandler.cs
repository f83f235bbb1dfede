namespace Ixberex
{
    /// <summary>
    /// Dirty tracking for save data. A section marks its recorder dirty; a handler with no
    /// recorder is a recorder itself (GameDataHandler.s_DataDirtyRecorder is one), so it keeps
    /// the flag that the saver reads and clears.
    /// </summary>
    public class DataDirtyHandler
    {
        protected DataDirtyHandler m_Recorder;

        private bool m_IsDataDirty;

        public bool isDataDirty
        {
            get { return m_IsDataDirty; }
        }

        public void SetDirtyRecorder(DataDirtyHandler recorder)
        {
            m_Recorder = recorder;
        }

        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.SetDataDirty();
            }
            else
            {
                m_IsDataDirty = true;
            }
        }

        public void ClearDataDirty()
        {
            m_IsDataDirty = false;
        }
    }
}
