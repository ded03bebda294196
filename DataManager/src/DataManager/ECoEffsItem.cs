/*
 * Per-fan record of frequency, motor kW and poles with six power and four voltage coefficients,
 * copied field by field by CopyFrom.
 */
namespace DataManager
{
	public class ECoEffsItem : DataManagerItemBase
	{
		public int			m_nFanID;
		public int			m_nFreq;
		public float		m_fMotorkW;
		public int			m_poles;
		public float		m_fPowerCoeffA;
		public float		m_fPowerCoeffB;
		public float		m_fPowerCoeffC;
		public float		m_fPowerCoeffD;
		public float		m_fPowerCoeffE;
		public float		m_fPowerCoeffF;

		public float		m_fVoltageCoeffA;
		public float		m_fVoltageCoeffB;
		public float		m_fVoltageCoeffC;
		public float		m_fVoltageCoeffD;

		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Copies all fourteen fields by plain assignment; a field added to the class needs its own
		/// line here, or copies will keep their previous value for it.
		/// </summary>
		public void CopyFrom (ECoEffsItem rhs)
		{
			m_nFanID			= rhs.m_nFanID;			
			m_nFreq				= rhs.m_nFreq;			
			m_fMotorkW			= rhs.m_fMotorkW;		
			m_poles				= rhs.m_poles;			
			m_fPowerCoeffA		= rhs.m_fPowerCoeffA;	
			m_fPowerCoeffB		= rhs.m_fPowerCoeffB;	
			m_fPowerCoeffC		= rhs.m_fPowerCoeffC;	
			m_fPowerCoeffD		= rhs.m_fPowerCoeffD;	
			m_fPowerCoeffE		= rhs.m_fPowerCoeffE;	
			m_fPowerCoeffF		= rhs.m_fPowerCoeffF;	
			m_fVoltageCoeffA	= rhs.m_fVoltageCoeffA;
			m_fVoltageCoeffB	= rhs.m_fVoltageCoeffB;
			m_fVoltageCoeffC	= rhs.m_fVoltageCoeffC;
			m_fVoltageCoeffD	= rhs.m_fVoltageCoeffD;
		}
	}
}
