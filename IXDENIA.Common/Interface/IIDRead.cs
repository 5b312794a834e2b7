/*
 * Plug-in contract that reads identity data and delivers it through a callback.
 */
using System;
using IXDENIA.Models;

namespace IXDENIA.Interface
{
    public interface IIDRead : IBase
    {
        void Read(string cancelText,Action<InfoIdCard> cb, string title = "");
    }
}
