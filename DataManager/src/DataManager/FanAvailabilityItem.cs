/*
 * Links a fan ID to a customer ID, which is held here as a string rather than an int; CopyFrom
 * copies both.
 */
namespace DataManager
{
	public class FanAvailabilityItem : DataManagerItemBase
	{
		public string			m_strCustomerID;
		public int				m_lFanID;

		public new void Dispose()
		{
			base.Dispose();
		}
		
		public void CopyFrom (FanAvailabilityItem rhs)
		{
			this.m_strCustomerID		= rhs.m_strCustomerID;
			this.m_lFanID				= rhs.m_lFanID;
		}
	}
}
