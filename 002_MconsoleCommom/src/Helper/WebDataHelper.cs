/*
 * Maps between DevArchive objects and string-keyed dictionaries, using handler tables and generic
 * per-channel builders. The static constructor fills two shared tables: ToDevArchiveMap sends each
 * key string to a handler that takes the archive, that key and the source dictionary, and
 * ToDictMap lists handlers that take an archive and a target dictionary. The generic
 * CreateObjectForKey overloads work one layer down: they take a section whose entries are named
 * like "ch3", parse the number out of each name and build one IAudioData object per entry. The
 * result is returned either as a 30-slot array passed to a callback or as a plain list. All shared
 * state lives in the two static fields, which are filled once, the first time the type is touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using AppHelper.Extensions;
using AppHelper.Helper;
using DevOperate;
using System.Runtime.CompilerServices;
using DevOperate.Interfaces;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance state and all callers share the
    /// two tables below.
    /// </summary>
    public class WebDataHelper
    {
        /// <summary>
        /// Handlers here get the key they were found under as well as the whole dictionary, so one
        /// handler can read dict[key] itself. Lookup uses the default string comparer, so keys
        /// match only with exact, case-sensitive spelling. The field is public and writable, so
        /// replacing it after startup changes dispatch for every caller.
        /// </summary>
        public static Dictionary<string, Action<DevArchive, string, Dictionary<string, object>>> ToDevArchiveMap;

        /// <summary>
        /// Entries carry no key, so each action decides for itself where in the target dictionary
        /// it writes. Callers that iterate the list run the actions in the order they were added.
        /// </summary>
        public static List<Action<DevArchive, Dictionary<string, object>>> ToDictMap;

        /// <summary>
        /// Runs once before the first use of any static member. Dictionary.Add throws on a
        /// duplicate key, so registering the same key string twice would make type initialization
        /// fail and leave the whole class unusable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebDataHelper()
        {
            // Both tables are built in locals and assigned to the fields only once they are full.
            // This table ends up with 24 keys.
            Dictionary<string, Action<DevArchive, string, Dictionary<string, object>>> toDevArchiveMap = new Dictionary<string, Action<DevArchive, string, Dictionary<string, object>>>();
            toDevArchiveMap.Add("KEY_CHANNEL_NAME", SetChannelName);
            toDevArchiveMap.Add("KEY_GAIN", SetGain);
            toDevArchiveMap.Add("KEY_HPF", SetHPF);
            toDevArchiveMap.Add("KEY_LPF", SetLPF);
            toDevArchiveMap.Add("KEY_NG", SetNG);
            toDevArchiveMap.Add("KEY_EXPANDER", SetEXPANDER);
            toDevArchiveMap.Add("KEY_DELAY", SetDelay);
            toDevArchiveMap.Add("KEY_COMP", SetCOMP);
            toDevArchiveMap.Add("KEY_LIMIT", SetLimit);
            toDevArchiveMap.Add("KEY_NG_BYPASS", SetNGBypass);
            toDevArchiveMap.Add("KEY_BYPASS_EXPANDER", SetBypassExpander);
            toDevArchiveMap.Add("KEY_BYPASS_COMP", SetBypassComp);
            toDevArchiveMap.Add("KEY_BYPASS_LIMITER", SetBypassLimiter);
            toDevArchiveMap.Add("KEY_BYPASS_PEQ", SetBypassPEQ);
            toDevArchiveMap.Add("KEY_BYPASS_FIR", SetBypassFIR);
            toDevArchiveMap.Add("KEY_SIN", SetSin);
            toDevArchiveMap.Add("KEY_PEQ", SetPEQ);
            toDevArchiveMap.Add("KEY_DEQ", SetDEQ);
            toDevArchiveMap.Add("KEY_MIXER", SetMixer);
            toDevArchiveMap.Add("KEY_WORK_MODE", SetWorkMode);
            toDevArchiveMap.Add("KEY_AMP_OUT_MODE", SetAmpOutMode);
            toDevArchiveMap.Add("KEY_AMP_IMPEDANCE", SetAmpimpedance);
            toDevArchiveMap.Add("KEY_PRIORITY_INPUT_SELECT", SetPriorityInputSelect);
            toDevArchiveMap.Add("KEY_INPUT_MODEL", SetSetInputModel);
            ToDevArchiveMap = toDevArchiveMap;

            // This list also ends up with 24 actions, starting with GetChannelName and ending with
            // GetFINALOUT and GetsSenlevel.
            List<Action<DevArchive, Dictionary<string, object>>> toDictMap = new List<Action<DevArchive, Dictionary<string, object>>>();
            toDictMap.Add(GetChannelName);
            toDictMap.Add(GetGain);
            toDictMap.Add(GetHPF);
            toDictMap.Add(GetLPF);
            toDictMap.Add(GetNG);
            toDictMap.Add(GetEXPANDER);
            toDictMap.Add(GetDelay);
            toDictMap.Add(GetCOMP);
            toDictMap.Add(GetLimit);
            toDictMap.Add(GetNGBypass);
            toDictMap.Add(GetBypassExpander);
            toDictMap.Add(GetBypassComp);
            toDictMap.Add(GetBypassLimiter);
            toDictMap.Add(GetBypassPEQ);
            toDictMap.Add(GetBypassFIR);
            toDictMap.Add(GetSin);
            toDictMap.Add(GetMIXER);
            toDictMap.Add(GetWorkMode);
            toDictMap.Add(GETAmpOutMode);
            toDictMap.Add(GetAmpimpedance);
            toDictMap.Add(GetPriorityInputSelect);
            toDictMap.Add(GetInputModel);
            toDictMap.Add(GetFINALOUT);
            toDictMap.Add(GetsSenlevel);
            ToDictMap = toDictMap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, int index, string key) where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict) where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValue<T>(T obj, Dictionary<string, object> dict, string key) where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, int index) where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, string key) where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetValueForKey<T>(T obj, KeyValuePair<string, object> keyValue, int index, string key = "") where T : new()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ObjectToStiring(object data, int index, string key)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ObjectToStiring(object data, int index)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<string, object> ObjectToDict(object data, int index, string key)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<string, object> ObjectAddDict(object data, Dictionary<string, object> dict, int index, string key)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<string, object> ObjectToDict(object data, Dictionary<string, object> dict, string key)
		{
			return null;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebFileTypeBase GetFileTypeObject(string json)  
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DevArchive PresetJsonToDevArchive(string json)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DevArchive DictToPreset(Dictionary<string, object> dict)
        {
            return null;
        }

        /// <summary>
        /// Builds the channel array for one section and hands it to the callback. Example:
        /// dict["KEY_X"] holds {"ch0": ..., "ch5": ...}, so slots 0 and 5 are filled and the other
        /// 28 stay at default(T1), which is null for a class type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateObjectForKey<T1, T2>(string key, Dictionary<string, object> dict, Action<Enum_Channel_Type, T1[]> setValueAction) where T1 : IAudioData<T2>, new () where T2 : new ()
        {
            // With the key absent, the callback is never called, so whatever the target already
            // holds is left unchanged.
            if (!dict.Keys.Contains(key))
			{
				return;
			}
			Dictionary<string, object> dictionary = dict[key].CastToDict();
			// Contains matches "ch" anywhere in the name, not only as a prefix, so any key with
			// those letters inside is treated as a channel entry.
			IEnumerable<string> enumerable = from p in dictionary.Keys
			where p.Contains("ch")
			select p;
			// If the section has no channel-named keys, no array is built and the callback is not
			// called.
			if (enumerable != null && enumerable.Count<string>() > 0)
			{
				T1[] array = new T1[30];
				foreach (string text in enumerable)
				{
					// Replace removes every "ch": "ch12" gives "12" and index 12, while "ch1ch2"
					// gives "12" as well. A name that leaves no digits, such as "ch" or "chA",
					// makes int.Parse throw FormatException, which ends the whole call.
					int index = int.Parse(text.Replace("ch", ""));
					// The length stays at 30. Each channel entry fills the slot at its own index.
					if (index >= 0 && index < array.Length)
					{
						// The full entry name, not the bare number, is passed on as the key for
						// the inner lookup.
						array[index] = WebDataHelper.CreateObjectForKey<T1, T2>(text, index, dictionary);
					}
				}
				// The channel type passed is always Enum_Channel_Type.Input, whatever the section
				// key was.
				setValueAction(Enum_Channel_Type.Input, array);
			}
        }

		/// <summary>
		/// List form of the builder above. It returns null when the key is absent and an empty list
		/// when the section has no channel-named keys, so callers must tell those two cases apart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<T1> CreateObjectForKey<T1, T2>(string key, Dictionary<string, object> dict) where T1 : IAudioData<T2>, new () where T2 : new ()
		{
            if (!dict.Keys.Contains(key)) return null;

            Dictionary<string, object> dictionary1 = dict[key].CastToDict();
            IEnumerable<string> enumerable = from p in dictionary1.Keys
                    where p.Contains("ch")
                    select p;
            List<T1> list = new List<T1>();
            if (enumerable != null && enumerable.Count<string>() > 0)
            {
                // List order follows the section's key enumeration order, not the parsed number.
                // For example, keys "ch2" then "ch0" give the object for ch2 at position 0. There
                // is no range check here, unlike the array form.
                foreach (string itemName in enumerable)
                {
                    int index = int.Parse(itemName.Replace("ch", ""));
                    // An entry whose inner lookup fails adds default(T1) to the list, so the list
                    // can hold nulls, and its length always equals the number of channel-named
                    // keys.
                    T1 val = (WebDataHelper.CreateObjectForKey<T1, T2>(itemName, index, dictionary1));
                    list.Add(val);
                }
            }
            return list;
        }

		/// <summary>
		/// Builds one channel object from dict[key], with index being the number parsed from that
		/// key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static T1 CreateObjectForKey<T1, T2>(string key, int index, Dictionary<string, object> dict) where T1 : IAudioData<T2>, new () where T2 : new ()
		{
            // Indexing throws KeyNotFoundException if key is not present. Both callers pass names
            // taken from dict.Keys, so the key exists there.
            Dictionary<string, object> dictionary1 = dict[key].CastToDict();
            // The same key is looked up again inside the channel's own value, so data shaped like
            // {"ch3": {"ch3": {...}}} is expected. Without that inner key, default(T1) is
            // returned.
            if (!dictionary1.Keys.Contains(key))
            {
                return default(T1);
            }
            object obj = dictionary1[key];
            // The new() constraint on T1 is what allows this construction without reflection.
            T1 val = new T1();
            // The general fill gets the parsed index, and the "Index" entry of the same inner
            // dictionary is read in a second step afterwards.
            WebDataHelper.SetValueForKey<T1>(val, obj.CastToDict(), index);
            WebDataHelper.SetValue<T1>(val, obj.CastToDict(), "Index");
            return val;
        }

        /// <summary>
        /// The Set handlers from here down to SetSetInputModel are the values of ToDevArchiveMap.
        /// Being private, they are reached only through that map, under the key each is registered
        /// with in the static constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetChannelName(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetGain(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetHPF(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetLPF(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetNG(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetEXPANDER(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetDelay(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetCOMP(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetLimit(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetNGBypass(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBypassExpander(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBypassComp(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBypassLimiter(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBypassPEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBypassFIR(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetSin(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetPEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetDEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetMixer(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetWorkMode(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetAmpOutMode(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetAmpimpedance(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetPriorityInputSelect(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetSetInputModel(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetSensitivityLevel(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, object> PresetToDict(DevArchive preset)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, object> DevArchiveToPresetJson(DevArchive devArchive,uint proId,uint FirSamplie,string customerId)
        {
            return null;
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetChannelTypeName(Enum_Channel_Type type)
        {
            return null;
        }

        /// <summary>
        /// The Get handlers from here on are declared in the same order in which they are added to
        /// ToDictMap, so iterating the list runs them top to bottom as written here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetChannelName(DevArchive preset, Dictionary<string, object> dict)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetGain(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetHPF(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetLPF(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetNG(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetEXPANDER(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetDelay(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetCOMP(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetLimit(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetNGBypass(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetBypassExpander(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetBypassComp(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetBypassLimiter(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetBypassPEQ(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetBypassFIR(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetSin(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetMIXER(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetWorkMode(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GETAmpOutMode(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetAmpimpedance(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetPriorityInputSelect(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetInputModel(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetFINALOUT(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetsSenlevel(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ObjectAddDictForIAudioData<T>(Dictionary<string, object> dict, string key, Func<Enum_Channel_Type, IAudioData<T>[]> getDataFunc)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ObjectAddDictForIAudioData<T>(IAudioData<T>[] obj, Dictionary<string, object> dict, string key)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ObjectAddDictForIAudioData<T>(IAudioData<T> obj, Dictionary<string, object> dict, string key, int index)
		{
			return true;
		}
	   

	}

	

}
