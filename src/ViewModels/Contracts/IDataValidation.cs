/*
 * Validate returns a string and reports a field name through its out parameter.
 */
namespace LanriZo.ViewModels.Contracts
{
    public interface IDataValidation
    {
		string Validate(out string field);        
    }
}
