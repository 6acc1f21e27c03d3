/*
 * Declares a GridEX subclass that adds or overrides no member.
 */
namespace BelviliaControls
{
    public class BelviliaGridEX : Janus.Windows.GridEX.GridEX
    {
    }
}
