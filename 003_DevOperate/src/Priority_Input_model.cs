/*
 * COM-visible ProBaseModel subclass that adds no members of its own.
 */
using DevOperat;
using System.Runtime.InteropServices;

namespace DevOperate{
    [ComVisible(true)]
    public class Priority_Input_Model:ProBaseModel
    {
    }
}
