/*
 * Declares the title, description and image name shown for one selectable choice.
 */
namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
    public interface IChoiceItem
    {
        string Title { get; }

        string Description { get; }

        string ImageName { get; }
    }
}
