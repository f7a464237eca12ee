namespace QuavaNex.VisualStudio.Common.Application.Services
{
	public class FileDialogResult
	{
		private readonly string _fileName;

		public string FileName
		{
			get { return _fileName; }
		}

		/// <summary>
		/// False for the parameterless constructor, which stands for a dialog that produced no
		/// file.
		/// </summary>
		public bool IsValid
		{
			get { return FileName != null; }
		}

		public FileDialogResult()
			: this(null)
		{ }

		public FileDialogResult(string fileName)
		{
			_fileName = fileName;
		}
	}
}
