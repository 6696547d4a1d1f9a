/*
 * Runs discovery. The registered collaters are keyed by asset type, and then each discoverer, in
 * list order, is handed that same dictionary to fill.
 */
namespace BSPShoeDomain.Discovery
{
	public class DiscoveryQueue
	{
		private DiscovererCollection _Discoverers = new DiscovererCollection();
		private AssetCollaterCollection _Collaters = new AssetCollaterCollection();

		public DiscovererCollection Discoverers
		{ get { return _Discoverers; } }

		public AssetCollaterCollection Collaters
		{ get { return _Collaters; } }

		public void Discover()
		{
			AssetCollaterDictionary collaterDictionary = new AssetCollaterDictionary();
			// The dictionary is rebuilt on every call, so collaters added since the last run are
			// included, and a duplicate asset type throws before any discoverer runs.
			collaterDictionary.AddRange(_Collaters);

			foreach (IDiscoverer discoverer in _Discoverers)
			{
				discoverer.FillCollaters(collaterDictionary);
			}
		}
	}
}
