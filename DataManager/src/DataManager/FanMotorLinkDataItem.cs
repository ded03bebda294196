/*
 * Record linking a customer's fan-motor code to its fan and motor codes, plus motor manufacturer,
 * construction, size, efficiency, category and duty figures such as airflow, pressure, power and
 * RPM.
 */
namespace DataManager
{
	public class FanMotorLinkDataItem : DataManagerItemBase
	{
		public int			m_nCustomerID;
		public string		m_strFanMotorCode;
		public string		m_strFanCode;
		public string		m_strMotorCode;
		public int			m_nMotorManufacturer;
		public int			m_nControl;
		public int			m_nFanConstruction;
		public int			m_nSize;
		public float		m_fMaxNeta;
		public int			m_nFMEG;
		public float		m_fAirflow;
		public float		m_fPressure;
		public float		m_fPower;
		public int			m_nRPM;
		public string		m_strInstallationCategory;
		public int			m_nEfficiencyCategory;
		public int			m_nVSD;
		public string		m_strTUVClassification;

		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Copies sixteen of the eighteen fields by plain assignment. After the call, m_nControl
		/// and m_strTUVClassification still hold the target's own values.
		/// </summary>
		public void CopyFrom (FanMotorLinkDataItem rhs)
		{
			m_nCustomerID				= rhs.m_nCustomerID;
			m_nSize						= rhs.m_nSize;
			m_fMaxNeta					= rhs.m_fMaxNeta;
			m_nFanConstruction			= rhs.m_nFanConstruction;
			m_nFMEG						= rhs.m_nFMEG;
			m_fAirflow					= rhs.m_fAirflow;
			m_fPressure					= rhs.m_fPressure;
			m_fPower					= rhs.m_fPower;
			m_nRPM						= rhs.m_nRPM;
			m_nEfficiencyCategory		= rhs.m_nEfficiencyCategory;
			m_nVSD						= rhs.m_nVSD;
			m_nMotorManufacturer		= rhs.m_nMotorManufacturer;
			m_strFanMotorCode			= rhs.m_strFanMotorCode;
			m_strFanCode				= rhs.m_strFanCode;
			m_strMotorCode				= rhs.m_strMotorCode;
			m_strInstallationCategory	= rhs.m_strInstallationCategory;
		}
	}
}
