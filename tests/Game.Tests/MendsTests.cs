using System.Collections.Generic;
using Xunit;

public class MendsTests
{
	// DictionaryTools.cs's class is the DictionaryTool that fifteen readers of parsed JSON call.
	[Fact]
	public void DictionaryToolReadsParsedJsonUnderTheNameItsCallersUse()
	{
		var json = new Dictionary<string, object> { { "timeout_set_val", 2.5 }, { "rows", "not a list" } };
		Assert.Equal("2.5", DictionaryTool.GetValueString(json, "timeout_set_val", "0.0"));
		Assert.Equal("1.0", DictionaryTool.GetValueString(json, "timeout_mul_val", "1.0"));
		Assert.Null(DictionaryTool.GetValueClass<List<object>>(json, "rows", new List<object>()));
	}
}
