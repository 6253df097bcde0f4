using UnityEngine;
using VoxelBusters.Utility;


namespace VoxelBusters.NativePlugins.Demo
{
    // <summary>
    /// Test script that handles all the UI creation and events associated with the AddressBook
    /// </summary>
    public class AddressBookDemo : NPDisabledFeatureDemo
    {
        #region Fields
        
        /// <summary>
        /// No initializer, so the column width starts at zero. The row height and the 50-contact
        /// limit are fixed here.
        /// </summary>
        private float   m_eachColumnWidth;
        private float   m_eachRowHeight	            = 150f;
        private int     m_maxContactsToRender       = 50;

        private AddressBookContact[]                m_contactsInfo;
        private Texture[]	    				    m_contactPictures;
        private GUIScrollView                       m_contactsScrollView	        = null;

        #endregion
    }
}
