/*
 * A drive record keyed by fan-motor code, holding VSD power, input current and fan power.
 */
using System;

namespace DataManager
{
    public class VSDDataItem : DataManagerItemBase
    {
        public String m_strFanMotorCode;
        public float m_fVSDPower;
        public float m_fInputCurrent;
        public float m_fFanPower;

        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Copies the four fields field by field; base-class state is not copied.
        /// </summary>
        public void CopyFrom(VSDDataItem rhs)
        {
            m_strFanMotorCode = rhs.m_strFanMotorCode;
            m_fVSDPower = rhs.m_fVSDPower;
            m_fInputCurrent = rhs.m_fInputCurrent;
            m_fFanPower = rhs.m_fFanPower;
        }
    }
}
