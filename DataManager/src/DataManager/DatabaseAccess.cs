/*
 * Reads a whole table through ODBC and turns each row into a typed item. ReadTable builds a SELECT
 * * query on the source that GetDefaultSQL names, and connects with the string from
 * GetDefaultConnect. It returns every row as a list of cell strings, along with the schema table.
 * GetRelevantData then calls CreateDataItem and PullData once per row. Subclasses provide those
 * hooks and ValidateSchema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace DataManager
{
	public abstract class DatabaseAccess
	{

		protected DatabaseAccess()
		{
		}
		internal void Dispose()
		{
		}
		/// <summary>
		/// Filter and sort are placed verbatim after WHERE and ORDER BY, so neither may be null,
		/// and an empty string leaves its clause out. Each cell is stored as its ToString() text,
		/// so a database null arrives as an empty string.
		/// </summary>
		public bool ReadTable(string table, string filter, string sort,
						ref List<List<string>> dataRead, ref DataTable tableSchema)
		{
			bool bRetVal = false;
			// A connection or query failure throws to the caller; an empty table returns false.
			using (OdbcConnection conn = new OdbcConnection())
			{
				conn.ConnectionString = GetDefaultConnect();
				conn.Open();
				OdbcDataReader queryResult = null;
				string query = "SELECT * from  " + table;
				if (filter.Length > 0)
					query += " WHERE " + filter;
				if (sort.Length > 0)
					query += " ORDER BY " + sort;
				OdbcCommand pCmd = new OdbcCommand(query, conn);
				queryResult = pCmd.ExecuteReader();
				// The schema is taken before the first Read, so the caller receives it even when
				// no rows match.
				tableSchema = queryResult.GetSchemaTable();
				while (queryResult.Read())
				{
					List<string> row = new List<string>();
					for (int i = 0; i < queryResult.FieldCount; ++i)
					{
						row.Add(queryResult[i].ToString());
					}
					dataRead.Add(row);
					bRetVal = true;
				}
			}
			return bRetVal;

		}

		/// <summary>
		/// Appends to pItemList without clearing it. For example, three matching rows add three
		/// items and return true, while zero rows add nothing and return false.
		/// </summary>
		public virtual bool GetRelevantData(List<DataManagerItemBase> pItemList, string strFilter, string sort = "")
		{
			bool bRetVal = false;

			DataTable tableSchema = new DataTable();
			List<List<string>> dataRead = new List<List<string>>();
			bRetVal = ReadTable(GetDefaultSQL(), strFilter, sort, ref dataRead, ref tableSchema);
			foreach(List<string> read in dataRead)
			{
				DataManagerItemBase newItem = CreateDataItem(); 
				PullData(newItem, read);
				pItemList.Add(newItem);
			}
			return bRetVal;
		}
		private string connectionString = @"DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		public abstract string GetDefaultSQL();
		public virtual string GetDefaultConnect()
		{
			return connectionString;
		}
		public abstract DataManagerItemBase CreateDataItem();
		/// <summary>
		/// Receives a fresh item from CreateDataItem and one row whose cells follow the source's
		/// column order.
		/// </summary>
		public abstract void PullData(DataManagerItemBase item, List<string> row);

		public abstract bool ValidateSchema(DataTable tableSchema);
	}
}
