/*
 * Serializable list items for a stack: a milled-state record with a job name, two ulong times and
 * a state, and a group that pairs one record with its stack jobs.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSMilledStateInfo : SiSListItemInfoBase
	{
		public string m_strJobName;

		public ulong m_uiTimeStamp;

		public ulong m_uiActualTime;

		public SiEElementMilledState m_eElementMilledState;
	}

	[Serializable]
	public class SiSStackJobGroupInfo : SiSListItemInfoBase
	{
		public SiSMilledStateInfo m_MilledState;

		public List<SiSStackJobInfo> m_Jobs;
	}
}
