/*
 * Serializable list item holding a stack export value, a list of stack item strings and the
 * selected item.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSMillStackExportInfo : SiSListItemInfoBase
	{
		public SiEStackExport m_eStackExport;

		public List<string> m_aStackItemsList;

		public string m_sSelectedStackItem;
	}
}
