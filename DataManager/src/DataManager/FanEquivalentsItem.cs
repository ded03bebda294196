/*
 * Same shape as FanCurveEquivalentsItem: a fan ID and its equivalent fan ID, both copied by
 * CopyFrom.
 */
namespace DataManager
{
	public class FanEquivalentsItem : DataManagerItemBase
	{
		public int				m_FanID;
		public int				m_EquivalentFanID;

		public new void Dispose()
		{
			base.Dispose();
		}

		public void CopyFrom (FanEquivalentsItem rhs)
		{
			this.m_FanID				= rhs.m_FanID;
			this.m_EquivalentFanID		= rhs.m_EquivalentFanID;
		}
	}
}
