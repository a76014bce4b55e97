// The tool names its own TeltaRex.Global; DevOperate.Global (the customer IDs) is another class.
global using Global = TeltaRex.Global;
