/*
 * Accordion of LegalDocumentViewModel items with no members of its own.
 */
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
	public class BenefitsViewModel:ViewModelBaseAccordion<LegalDocumentViewModel>,IBenefitsViewModel
	{
		public BenefitsViewModel()
		{
		}
	}
}
