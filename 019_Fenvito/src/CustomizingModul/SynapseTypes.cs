/*
 * Numbers the kinds of synapse elements, starting at zero.
 */
namespace CustomizingModul
{
  public enum SynapseTypes { Synapse = 0, DynSynapseButton = 1, DynMenu = 2 };
}
