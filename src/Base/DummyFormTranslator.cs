using System.Windows.Forms;

namespace GalviDex.Base
{
    public class DummyFormTranslator : IFormTranslator, ITranslator
    {
        public ContainerControl _containerControl { get; set; }

        public void Translate()
        {
        }

        public void Translate(Control ctrl, bool translateChildren, bool useTSwitch)
        {
        }
    }
}
