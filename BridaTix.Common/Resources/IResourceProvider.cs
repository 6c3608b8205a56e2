/*
 * Resource source that adds a configuration stream and a string indexer to GetString.
 */
using System.IO;

namespace BridaTix.Common.Resources
{
	public interface IResourceProvider : IStringResourceProvider
	{
		Stream GetConfiguration();

		string this[string key] { get; }
	}
}
