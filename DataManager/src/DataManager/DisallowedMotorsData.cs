/*
 * DataManagerItemBase supplies the empty Dispose that each item type hides with new and then
 * calls; DisallowedFanMotorsItem pairs a fan and customer ID with a motor code.
 */
namespace DataManager
{
	public class DataManagerItemBase
	{
		public	void		Dispose()
		{

		}
	}
	public class DisallowedFanMotorsItem : DataManagerItemBase
	{
		public int			m_lFanID;
		public int			m_lCustomerID;
		public string		m_strMotorCode;
		public new void Dispose()
		{
			base.Dispose();
		}
												
		public void CopyFrom (DisallowedFanMotorsItem rhs)
		{
			this.m_lFanID				= rhs.m_lFanID;
			this.m_lCustomerID			= rhs.m_lCustomerID;
			this.m_strMotorCode			= rhs.m_strMotorCode;
		}
	}
}
