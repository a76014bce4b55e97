// The tool tests name TeltaRex.Global; DevOperate.Global (the customer IDs) is named in full.
global using Global = TeltaRex.Global;
