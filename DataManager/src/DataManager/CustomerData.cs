/*
 * Plain record classes for customer settings and for action/value pairs, each copied field by
 * field with CopyFrom. CustomerDataItem takes its action and value from a row of strings through
 * PullData, but its CopyFrom copies only the public settings fields and leaves the action and
 * value alone.
 */
namespace DataManager
{
	using System;
	using System.Collections.Generic;
	using SharedFunctions;

	public class CustomerDataItem : DataManagerItemBase
	{
		private enum ColumnNames
		{
			Action		= 0,
			Value		= 1
		}

		private string				m_strAction;
		private string				m_strValue;
		public string				m_strOEMCustomer;
		public string				m_strPassword;
		public int					m_nCustomerID;
		public string				m_strCustomerModelCode;
		public int					m_nFanCodeFormat;
		public int					m_nMotorCodeFormat;
		public int					m_nFanMotorCodeFormat;
		public string				m_strFanCurveOptions;
		public string				m_strMainsPowerCalcType;
		public int					m_nCustomMotorSelection;

		/// <summary>
		/// Hides the base Dispose with new, so a call through a DataManagerItemBase reference runs
		/// the base method directly.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
		}
												
		public void CopyFrom (CustomerDataItem rhs)
		{
			this.m_strOEMCustomer			= rhs.m_strOEMCustomer;		
			this.m_strPassword				= rhs.m_strPassword;			
			this.m_nCustomerID				= rhs.m_nCustomerID;			
			this.m_strCustomerModelCode		= rhs.m_strCustomerModelCode;
			this.m_nFanCodeFormat			= rhs.m_nFanCodeFormat;		
			this.m_nMotorCodeFormat			= rhs.m_nMotorCodeFormat;		
			this.m_nFanMotorCodeFormat		= rhs.m_nFanMotorCodeFormat;	
			this.m_strFanCurveOptions		= rhs.m_strFanCurveOptions;	
			this.m_strMainsPowerCalcType	= rhs.m_strMainsPowerCalcType;
			this.m_nCustomMotorSelection	= rhs.m_nCustomMotorSelection;
		}



		/// <summary>
		/// Column 0 goes to m_strAction and column 1 to m_strValue. Further columns are ignored,
		/// and a row shorter than two leaves the missing field as it was.
		/// </summary>
		public	void		PullData (List<string> row)
		{
			for (int i = 0; i < row.Count; i++)
			{
				switch (i)
				{
					case (int)CustomerDataItem.ColumnNames.Action:
						this.m_strAction = row[i];
						break;

					case (int)CustomerDataItem.ColumnNames.Value:
						this.m_strValue = row[i];
						break;
				}
			}
		}
	}

	/// <summary>
	/// Public action/value pair; CopyFrom copies both strings.
	/// </summary>
	public class DataCreationMethodItem : DataManagerItemBase
	{
		public string			m_strAction;
		public string			m_strValue;

		public new void Dispose()
		{
			base.Dispose();
		}
												
		public void CopyFrom (DataCreationMethodItem rhs)
		{
			this.m_strAction			= rhs.m_strAction;		
			this.m_strValue				= rhs.m_strValue;
		}
	}
}
