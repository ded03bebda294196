/*
 * Holds a fan's length, width and height as integers keyed by fan ID; CopyFrom copies all four
 * fields.
 */
namespace DataManager
{
	public class FanDimensionsItem : DataManagerItemBase
	{
		public int			m_lFanID;
		public int			m_lLength;
		public int			m_lWidth;
		public int			m_lHeight;

		public new void Dispose()
		{
			base.Dispose();
		}
		
		public void CopyFrom (FanDimensionsItem rhs)
		{
			this.m_lFanID			= rhs.m_lFanID;
			this.m_lLength			= rhs.m_lLength;
			this.m_lWidth			= rhs.m_lWidth;
			this.m_lHeight			= rhs.m_lHeight;
		}
	}
}
