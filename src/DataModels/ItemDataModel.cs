/*
 * Wraps an index document entry in a read-only model whose Name, Type, Framework and Description
 * read straight through to that entry on every access.
 */
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.DataModels
{
	public class ItemDataModel
	{
		private readonly IndexDocumentEntry _item;

		public IndexDocumentEntry Item
		{
			get { return _item; }
		}

		/// <summary>
		/// The entry is not checked for null, so a null one only fails when a property is read.
		/// </summary>
		public ItemDataModel(IndexDocumentEntry item)
		{
			_item = item;
		}

		public string Name
		{
			get { return _item.Name; }
		}

		public string Type
		{
			get { return _item.Type; }
		}

		public string Framework
		{
			get { return _item.Framework; }
		}

		public string Description
		{
			get { return _item.Description; }
		}
	}
}
