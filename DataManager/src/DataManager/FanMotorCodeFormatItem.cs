/*
 * For a customer ID, holds the motor, fan and combined fan-motor code format numbers; CopyFrom
 * copies all four fields.
 */
namespace DataManager
{
	public class FanMotorCodeFormatItem : DataManagerItemBase
	{
		public int		m_CustomerID;
		public int		m_MotorCodeFormat;
		public int		m_FanCodeFormat;
		public int		m_FanMotorCodeFormat;

		public new void Dispose()
		{
			base.Dispose();
		}
		
		public void CopyFrom (FanMotorCodeFormatItem rhs)
		{
			this.m_CustomerID			= rhs.m_CustomerID;
			this.m_MotorCodeFormat		= rhs.m_MotorCodeFormat;
			this.m_FanCodeFormat		= rhs.m_FanCodeFormat;
			this.m_FanMotorCodeFormat	= rhs.m_FanMotorCodeFormat;
		}
	}
}
