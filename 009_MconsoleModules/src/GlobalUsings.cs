// The screens name their own Mconsole.Modules.Fun.Global; DevOperate.Global (the customer IDs) is named in full.
global using Global = Mconsole.Modules.Fun.Global;
