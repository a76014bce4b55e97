using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DevOperate
{
    public partial class ProVu
    {
        private readonly Func<List<ParamModel>> _paramModels;
        private readonly Func<int> _level;

        public ProVu()
        {
        }

        /// <summary>A meter over parameters: the parameters it reads and how far it has got.</summary>
        public ProVu(Func<List<ParamModel>> paramModels, Func<int> level)
        {
            _paramModels = paramModels;
            _level = level;
        }

        [JsonIgnore]
        public List<ParamModel> ParamModels => _paramModels?.Invoke();

        [JsonIgnore]
        public int Level => _level?.Invoke() ?? 0;
    }
}
