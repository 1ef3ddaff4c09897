namespace Fenvito.Customizing
{
	/// <summary>
	/// Auflistung der verfügbaren Synapmsenstände.
	/// </summary>
	public enum SynapseTypes
	{
		/// <summary>
		/// Es liegt eine normale Synapse vor.
		/// </summary>
		Synapse=0, 
		/// <summary>
		/// Es liegt eine Customizing-Synapse vor.
		/// </summary>
		DynSynapseButton=1, 
		/// <summary>
		/// Es liegt ein Miniprogramm vor.
		/// </summary>
		DynMenu=2
	}
}
