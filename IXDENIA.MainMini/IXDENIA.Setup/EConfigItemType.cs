/*
 * Lists the kinds of value a setup configuration item can hold.
 */
using System;

namespace IXDENIA.Setup
{
    public enum EConfigItemType
    {
        String,
        StringArray,
        Int,
        IntArray,
        SingleChoice,//单选
        MultiChoice,  //多选
    }
}
