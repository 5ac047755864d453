/*
 * Holds one string passed to the constructor and exposes it read-only through StringMember;
 * nothing reassigns it afterwards.
 */
using System;
using System.Web;

namespace GalleNor
{
    public class BindingObject
    {
        public BindingObject(String str1)
        {
            m_stringMember = str1;
        }

        public String StringMember { get { return m_stringMember; } }

        //This is the backing variable
        private String m_stringMember;
    }
}
