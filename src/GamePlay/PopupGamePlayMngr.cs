/*
 * Spawns and tracks popup rows. ShowItemPopup picks the 2D or 3D prefab and root depending on
 * whether GamePlayScenesInit reports VR. It places the new row first or last among its siblings,
 * sets its type, adds it to PopupsCurrentList and returns it so the caller can feed it values.
 * DeleteItem starts a row's animated removal and takes it off the list, while
 * DestroyForceAllMessages destroys everything still listed at once. Other code reaches the manager
 * through the static Instance set in Awake.
 */
using System.Collections.Generic;
using GamePlay;
using UnityEngine;

namespace GamePlay
{
    public class PopupGamePlayMngr : MonoBehaviour
    {
        /// <summary>
        /// Every instance assigns itself in Awake, so the last one to wake is the one used.
        /// </summary>
        public static PopupGamePlayMngr Instance;

        [Header("2d ui")]
        public GameObject PopupsRootList;

        public GameObject OneItemPrefab;

        [Header("3d ui")] 
        public GameObject PopupsRootList_3d;

        public GameObject OneItemPrefab_3d;

        public List<OnePopupItem> PopupsCurrentList;

        public float popupTimeHide = 4.0f;

        /// <summary>
        /// Returns null if any reference is unassigned or the prefab has no OnePopupItem; in the
        /// second case the new object stays under the root. addToTop true makes the row the first
        /// sibling.
        /// </summary>
        public OnePopupItem ShowItemPopup(bool addToTop, PopupItemType itemType)
        {
            // All four references are required, even though each call uses only one prefab and
            // root pair.
            if (!CheckForErrorsPrefabs())
            {
                return null;
            }
            
            var isVr = GamePlayScenesInit.Instance.GetIsVr();

            if (!isVr)
            {
                GameObject go = Instantiate(OneItemPrefab, PopupsRootList.transform);

                PopupSortTop(addToTop, go);

                // Reset after parenting so the row sits at its parent's origin whatever transform
                // the prefab was saved with.
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;

                OnePopupItem onePopupComponent = go.GetComponent<OnePopupItem>();

                if (onePopupComponent)
                {
                    onePopupComponent.SetType(itemType);

                    PopupsCurrentList.Add(onePopupComponent);

                    return onePopupComponent;
                }
                else
                {
                    Debug.LogError("PopupGamePlayMngr : AddItemToTop : onePopupComponent == null");

                    return null;
                }
            }
            
            if (isVr)
            {
                GameObject go = Instantiate(OneItemPrefab_3d, PopupsRootList_3d.transform);

                PopupSortTop(addToTop, go);

                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;

                OnePopupItem onePopupComponent = go.GetComponent<OnePopupItem>();

                if (onePopupComponent)
                {
                    onePopupComponent.SetType(itemType);

                    PopupsCurrentList.Add(onePopupComponent);

                    return onePopupComponent;
                }
                else
                {
                    Debug.LogError("PopupGamePlayMngr : AddItemToTop : onePopupComponent == null");

                    return null;
                }
            }

            Debug.LogError("PopupGamePlayMngr : AddItemToTop : SOMETHING WRONG !!!");

            return null;
        }

        private void PopupSortTop(bool isTop, GameObject item)
        {
            if (isTop)
            {
                item.transform.SetAsFirstSibling();
            }
            else
            {
                item.transform.SetAsLastSibling();
            }
        }

        private bool CheckForErrorsPrefabs()
        {
            if (!PopupsRootList)
            {
                Debug.LogError("PopupGamePlayMngr : AddItemToTop : PopupsRootList == null");

                return false;
            }

            if (!OneItemPrefab)
            {
                Debug.LogError("PopupGamePlayMngr : AddItemToTop : OneItemPrefab == null");

                return false;
            }
            

            if (!PopupsRootList_3d)
            {
                Debug.LogError("PopupGamePlayMngr : AddItemToTop : PopupsRootList_3d == null");

                return false;
            }

            if (!OneItemPrefab_3d)
            {
                Debug.LogError("PopupGamePlayMngr : AddItemToTop : OneItemPrefab_3d == null");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes the row off the list at once while it keeps animating for about 2.5 s, so a later
        /// DestroyForceAllMessages will not touch it.
        /// </summary>
        public void DeleteItem(OnePopupItem item)
        {
            Debug.Log("PopupGamePlayMngr : DeleteItem");

            if (item)
            {
                item.DeleteItem();

                PopupsCurrentList.Remove(item);
            }
            else
            {
                Debug.LogError("PopupGamePlayMngr : DeleteItem item == null");
            }
        }

        /// <summary>
        /// Destroys at once with no fade-out. Destroy takes effect at the end of the frame, so
        /// SetActive(false) hides each row right away. The list is cleared only after the loop,
        /// because a foreach cannot change the list it walks.
        /// </summary>
        public void DestroyForceAllMessages()
        {
            foreach (OnePopupItem item in PopupsCurrentList)
            {
                item.gameObject.SetActive(false);

                Destroy(item.gameObject);
            }

            PopupsCurrentList.Clear();
        }

        private void Awake()
        {
            Instance = this;
        }
    }
}
