/*
 * One temperature-limit row: a minimum and maximum temperature with label text, applying to a
 * combination of customer, fan construction, environment, motor manufacturer, control type and
 * m_strPara5.
 */
using System;

namespace DataManager
{
    public class PlugFanTempLimitsItem : DataManagerItemBase
    {
        public int m_nCustomerID;
        public int m_nFanConstruction;
        public int m_nEnvironment;
        public int m_nMotorManufacturerID;
        public String m_strControlType;
        public String m_strPara5;
        public int m_minTemp;
        public int m_maxTemp;
        public String m_strLabelText;
        
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Copies all nine fields declared here and none from the base class; the strings share
        /// references.
        /// </summary>
        public void CopyFrom(PlugFanTempLimitsItem rhs)
        {
            m_nCustomerID = rhs.m_nCustomerID;
            m_nFanConstruction = rhs.m_nFanConstruction;
            m_nEnvironment = rhs.m_nEnvironment;
            m_nMotorManufacturerID = rhs.m_nMotorManufacturerID;
            m_strControlType = rhs.m_strControlType;
            m_strPara5 = rhs.m_strPara5;
            m_minTemp = rhs.m_minTemp;
            m_maxTemp = rhs.m_maxTemp;
            m_strLabelText = rhs.m_strLabelText;
        }

    }
}
