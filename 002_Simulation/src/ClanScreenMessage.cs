global using ClanScreenMessage = Svelto.SignalChain.IChainRoot;
