using System.Collections;
using UnityEngine;
using UnityEngine.UI;



    public class AMCARacingBannerCanvasAdController : MonoBehaviour
    {
        private RectTransform rectTransform;


        void Awake(){
            rectTransform = gameObject.GetComponent<RectTransform> ();
           

        }
        void OnEnable ()
        {
            StartCoroutine(ShowCanvas());
        }

        IEnumerator ShowCanvas(){
            yield return new WaitForSeconds(0.2f);
            rectTransform.anchoredPosition = new Vector2(0,0);

            #if CA_PRO
            gameObject.SetActive(false);
            #endif
        }
        
    }
