namespace QuavaNex.VisualStudio.Common.Application.Services
{
	/// <summary>
	/// A kind of file offered by a file dialog, such as ".htm" files.
	/// </summary>
	public class FileType
	{
		private readonly string _description;
		private readonly string _fileExtension;

		public string Description
		{
			get { return _description; }
		}

		public string FileExtension
		{
			get { return _fileExtension; }
		}

		public FileType(string description, string fileExtension)
		{
			_description = description;
			_fileExtension = fileExtension;
		}
	}
}
