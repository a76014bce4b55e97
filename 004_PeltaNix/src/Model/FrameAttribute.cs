/*
 * Marks a model property with the function code that reads it and, through the two-code
 * constructor, the code that writes it. BuildFramesHelper finds these by reflection; SetFun keeps
 * its default otherwise.
 */
using DevOperate;
using System;

namespace PeltaNix.Model;
public class FrameAttribute : Attribute
{
    public string Name
    {
        get;
        set;
    }

    public CFunIndex GetFun
    {
        get;
        set;
    }

    public CFunIndex SetFun
    {
        get;
        set;
    }

    public FrameAttribute(string name, CFunIndex getfun)
    {
        Name = name;
        GetFun = getfun;
    }
    public FrameAttribute(CFunIndex getfun)
    {
        GetFun = getfun;
    }
    public FrameAttribute(CFunIndex getfun, CFunIndex setFun)
    {
        GetFun = getfun;
        SetFun = setFun;
    }
}
