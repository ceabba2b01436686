using System.Collections.Generic;

internal interface azd
{
	bool srj();

	IList<Block> srk();

	void srl();
}
