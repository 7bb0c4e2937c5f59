/*
 * Describes a button by id and caption plus the Prism command it runs.
 */
using Prism.Commands;

namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class ButtonItem
    {
        public string Id { get; set; }

        public string Caption { get; set; }

        public DelegateCommand<object> Command { get; set; }
    }
}
