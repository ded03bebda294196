/*
 * One sampled point on a fan's performance curve, keyed by fan ID and sequence position, carrying
 * airflow, pressure, power, sound and efficiency.
 */
namespace DataManager
{
    public class FanCurveDataItem : DataManagerItemBase
    {
        public int m_FanID;
        public int m_Sequence;
        public float m_Airflow;
        public float m_Pressure;
        public float m_Power;
        public float m_Sound;
        public float m_Efficiency;

        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Copies the seven curve fields only, nothing from DataManagerItemBase.
        /// </summary>
        public void CopyFrom(FanCurveDataItem rhs)
        {
            m_FanID = rhs.m_FanID;
            m_Sequence = rhs.m_Sequence;
            m_Airflow = rhs.m_Airflow;
            m_Pressure = rhs.m_Pressure;
            m_Power = rhs.m_Power;
            m_Sound = rhs.m_Sound;
            m_Efficiency = rhs.m_Efficiency;
        }

    }
}
