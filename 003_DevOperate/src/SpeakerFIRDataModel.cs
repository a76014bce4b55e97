/*
 * Plain holder for channel and name strings, Freq, MS, Tap and the float array Data; the array is
 * stored by reference, and Tap is not checked against the length of Data.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class SpeakerFIRDataModel
    {
        string _Channel;
        string _firName;
        int _freq;
        float _ms;
        int _tap;
        float[] _data;

        public string Channel { get { return _Channel; } set { _Channel = value; } }
        public string FIRName { get { return _firName; } set { _firName = value; } }
        public int Freq { get { return _freq; } set { _freq = value; } }
        public float MS { get { return _ms; } set { _ms = value; } }
        public int Tap { get { return _tap; } set { _tap = value; } }
        public float[] Data { get { return _data; } set { _data = value; } }
    }
}
