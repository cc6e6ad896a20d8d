/*
 * Reads the bundle list from Game/BundlesInfo.txt, giving an empty list when the file is missing;
 * GetBundle searches it in order by id.
 */
using System;

[Serializable]
public class BundlesInfo
{
	public class BundleInfo
	{
		public string id;
		public string displayName;
	}

	public BundleInfo[] bundles = new BundleInfo[0];

	public static BundlesInfo Load()
	{
		BundlesInfo info = ResourceManager.DeserializeFromTextFile<BundlesInfo>("Game/BundlesInfo.txt");
		return info ?? new BundlesInfo();
	}

	public BundleInfo GetBundle(string id)
	{
		if (bundles != null) {
			for (int i = 0; i < bundles.Length; i++) {
				// The first entry with a matching id wins; no match gives null.
				if (bundles[i].id == id) {
					return bundles[i];
				}
			}
		}
		return null;
	}
}
