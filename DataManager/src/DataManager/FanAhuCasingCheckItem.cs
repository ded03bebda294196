/*
 * For a fan construction, connection method and size, holds a minimum and a warning casing width
 * and height; CopyFrom copies all seven fields.
 */
namespace DataManager
{
	public class FanAhuCasingCheckItem : DataManagerItemBase
	{
		public int			m_FanConstruction;
		public string		m_ConnectionMethod;
		public int			m_FanSize;
		/// <summary>
		/// Minimum and warning limits are stored as separate pairs; nothing here checks how they
		/// relate.
		/// </summary>
		public int			m_MinWidth;
		public int			m_MinHeight;
		public int			m_WarnWidth;
		public int			m_WarnHeight;

		public new void Dispose()
		{
			base.Dispose();
		}

		public void CopyFrom (FanAhuCasingCheckItem rhs)
		{
			this.m_FanConstruction		= rhs.m_FanConstruction;
			this.m_ConnectionMethod		= rhs.m_ConnectionMethod;
			this.m_FanSize				= rhs.m_FanSize;
			this.m_MinWidth				= rhs.m_MinWidth;
			this.m_MinHeight			= rhs.m_MinHeight;
			this.m_WarnWidth			= rhs.m_WarnWidth;
			this.m_WarnHeight			= rhs.m_WarnHeight;
		}
	}
}
