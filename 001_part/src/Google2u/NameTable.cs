using System;
using System.Collections.Generic;

namespace Google2u
{
	// Base of the generated name tables: one row per id, in the order of rowNames.
	public class NameTable<TRow> where TRow : NameRow, new()
	{
		public string[] rowNames;
		public List<TRow> Rows = new List<TRow>();

		// Until a translation is loaded, a row's English text is its id.
		protected NameTable(params string[] ids)
		{
			rowNames = ids;
			foreach (string id in ids)
			{
				TRow row = new TRow();
				row._English = id;
				Rows.Add(row);
			}
		}

		public string GetEnglish(string id)
		{
			int i = Array.IndexOf(rowNames, id);
			return i < 0 ? null : Rows[i]._English;
		}
	}
}
