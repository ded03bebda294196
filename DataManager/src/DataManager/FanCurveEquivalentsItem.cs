/*
 * Pairs a fan ID with an equivalent fan ID; CopyFrom copies both, with no check that they differ.
 */
namespace DataManager
{
	public class FanCurveEquivalentsItem : DataManagerItemBase
	{
		public int				m_FanID;
		public int				m_EquivalentFanID;

		public new void Dispose()
		{
			base.Dispose();
		}

		public void CopyFrom (FanCurveEquivalentsItem rhs)
		{
			this.m_FanID				= rhs.m_FanID;
			this.m_EquivalentFanID		= rhs.m_EquivalentFanID;
		}
	}
}
