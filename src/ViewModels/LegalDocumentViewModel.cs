/*
 * Accordion item that also carries a title and description text.
 */
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
	public class LegalDocumentViewModel:AccordionItemViewModel,ILegalDocumentViewModel
	{
		public string Title { get; set; }

		public string Desc { get; set; }

		public LegalDocumentViewModel()
		{
		}
	}
}
