// Stand-in for the JsonFx library: its namespace only, which a script imports and calls nothing of.
namespace JsonFx.Json
{
	class JsonFxNamespace { }
}
