/*
 * An empty interface; implementing it requires no members at all.
 */
namespace LanriZo.ViewModels.Contracts
{
    public interface ILegalDocumentViewModel
    {
    }
}
