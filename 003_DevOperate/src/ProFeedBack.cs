/*
 * Holds a FeedBack object under ByteData 3. Clone copies this object and also calls Clone on the
 * FeedBack, so the copy does not share the source's FeedBack reference.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate;

public class ProFeedBack : ProBase, ICloneable
{
    private FeedBack _phantomPower;

    [ByteData((byte)3)]
    public FeedBack FeedBack
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _phantomPower;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _phantomPower = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        ProFeedBack member = (ProFeedBack)MemberwiseClone();
        // A null FeedBack stays null in the copy instead of throwing.
        member._phantomPower = (FeedBack)_phantomPower?.Clone();
        return member;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ProFeedBack()
    {
    }
}
