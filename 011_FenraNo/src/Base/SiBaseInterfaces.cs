/*
 * Declares contracts for item trees. A child exposes its parent items object and its container. An
 * internal variant lets both be set and receives property changes of items. Contracts for
 * selection, collapsing and data merging sit alongside.
 */
using System;
using System.Collections;

namespace FenraNo.Base
{
	public interface SiIChildObject
	{
		SiIItemsObject Parent { get; }
		object Container { get; }
	}

	internal interface SiIChildObjectInternal : SiIChildObject
	{
		SiIItemsObject ParentInternal { get; set; }
		object ContainerInternal { get; set; }

		void OnItemPropertyChanged(SiIChildObject item, string property);
	}

	public interface SiICollapsable
	{
		bool CanCollapse { get; }
	}

	public interface SiIDataMerger
	{
		object Data { get; }

		void Initialize(Type sourceDataType);
		void Update(object sourceData);
	}

	public interface SiIItemsObject
	{
		IEnumerable Items { get; }
	}

	public interface SiISelectable
	{
		bool IsSelected { get; set; }
	}
}
