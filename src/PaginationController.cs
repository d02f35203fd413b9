/*
 * Keeps a row of numbered page buttons in step with a current page and asks the app for the
 * matching video list. Start gives the prev and next buttons teleport components that point back
 * here, and Awake hooks a gaze handler onto each numbered button. Gazing a number, prev or next
 * goes through setCurrentPage, which clamps the page, relabels every button and highlights the
 * current one. The app then gets the page and a query with currentKeyword.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
public class PaginationController : MonoBehaviour {


    public GameObject[] pagination;
    public GameObject prevButton;
    public GameObject nextButton;
    public string currentKeyword = string.Empty;
    public int totalCount = 9;
    public int displayCount = 3;
    /// <summary>
    /// Starts at -100, which no clamped page can equal, so the first setCurrentPage call is never
    /// skipped as unchanged.
    /// </summary>
    public int currentPage = -100;
    void Start()
    {
        if (prevButton != null)
        {
            if(prevButton.GetComponent<PrevButtonTeleport>()==null)
            {
                PrevButtonTeleport teleport = prevButton.AddComponent<PrevButtonTeleport>();
                teleport.context = this;
            }
        }
        if (nextButton != null)
        {
            if (nextButton.GetComponent<NextButtonTeleport>() == null)
            {
                NextButtonTeleport teleport = nextButton.AddComponent<NextButtonTeleport>();
                teleport.context = this;
            }
        }
    }
    private int offsetPage(int current,int offset)
    {
        return current + offset;
    }
    private int getTextPage(Text t)
    {
        return int.Parse(t.text);
    }
    private void Awake()
    {
        for (int i = 0; i < pagination.Length; i++) {
            GameObject button = pagination[i];
            // The gaze handler is attached only to an AppTeleportImpl added here; a button that
            // already carries one is left unwired.
            if (button.GetComponent<AppTeleportImpl>() == null)
            {
                AppTeleportImpl tp = button.AddComponent<AppTeleportImpl>();
                tp.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(OnPaginationButtonGazeEnter);
            }
        }
        
    }
    public void setCurrentPage(int page)
    {
        setCurrentPageForce(page, false);
    }
    
    public void setCurrentPageForce(int page,bool force)
    {

        // An unchanged page returns early unless force is set; prev on page 0 still re-renders,
        // because -1 differs from 0 before clamping.
        if (page == currentPage && force == false)
        {
            return;
        }
        // Clamps into 0..totalCount-1: with totalCount 9, page 12 becomes 8 and page -1 becomes 0.
        if (page >= totalCount - 1)
        {
            page = totalCount - 1;
        }
        if (page < 0)
        {
            page = 0;
        }
        currentPage = page;
        List<Text> lastList = new List<Text>();
        List<Text> currentList = new List<Text>();
        

        for (int i = 0; i < pagination.Length; i++)
        {

            Text t = pagination[i].GetComponent<Text>();
            // Each label is parsed before it is rewritten, so every button must already show an
            // integer or int.Parse throws.
            int tempPage = getTextPage(t) - 1;
            // On page 0 the first button shows the current page, otherwise the page before it;
            // currentPage is then at least 1, so it never hides.
            if (i == 0)
            {
                if (currentPage == 0)
                {
                    t.text = (currentPage+1) + "";
                    pagination[i].SetActive(true);
                }
                else
                {
                    int buttonPage = offsetPage(currentPage, -1);
                    t.text = (buttonPage + 1) + "";
                    if (buttonPage < 0)
                    {
                        pagination[i].SetActive(false);
                    }
                    else
                    {
                        pagination[i].SetActive(true);
                    }
                }
                
            }
            else if (i == pagination.Length - 1)
            {
                // Shows two pages ahead on page 0 and one ahead otherwise, hidden past the end:
                // with totalCount 9, page 8 gives index 9, so it hides.
                if (currentPage == 0)
                {
                    int buttonPage = offsetPage(currentPage, 2);
                    t.text = (buttonPage + 1) + "";
                    if (buttonPage >= totalCount)
                    {
                        pagination[i].SetActive(false);
                    }
                    else
                    {
                        pagination[i].SetActive(true);
                    }
                }
                else
                {
                    int buttonPage = offsetPage(currentPage, 1);
                    t.text = (buttonPage + 1) + "";
                    if (buttonPage >= totalCount)
                    {
                        pagination[i].SetActive(false);
                    }
                    else
                    {
                        pagination[i].SetActive(true);
                    }

                }
            }
            else
            {
                Debug.Log("setCurrentPage:"+currentPage+","+totalCount+","+pagination.Length);
                // Every button between the first and last gets the same label and hides when there
                // is one page. With three buttons, page 0 reads 1,2,3 and page 4 reads 4,5,6.
                if (currentPage+1 > totalCount|| totalCount == 1)
                {
                    pagination[i].SetActive(false);
                }else
                {
                    pagination[i].SetActive(true);
                }
                t.text = (currentPage + (currentPage == 0? 2 : 1)) + "";
            }
            // The button whose new label matches the page scales to 1.3 over 0.3 seconds through
            // DOTween; the others ease back to 1.
            if(getTextPage(t) - 1 == currentPage)
            {
                pagination[i].transform.DOScale(1.3f, 0.3f);
            }else
            {
                pagination[i].transform.DOScale(1f, 0.3f);
            }
            

        }

	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// /分页按钮事件触发
    /// </summary>
    public void OnPaginationButtonGazeEnter(GameObject target)
    {
        Text text = target.GetComponent<Text>();
        // Labels are 1-based and pages 0-based, hence the minus one. The query below runs even
        // when the page did not change.
        setCurrentPage(getTextPage(text)-1);
        App.Instance.page = currentPage;
        App.Instance.queryNextVideoList(currentKeyword);
        
    }

    public void prev()
    {
        // The page moves and is clamped first, so prev on page 0 stays on 0 but still queries the
        // previous list.
        setCurrentPage(currentPage-1);
        App.Instance.queryPrevVideoList(currentKeyword);
    }
    public void next()
    {
        setCurrentPage(currentPage + 1);
        App.Instance.queryNextVideoList(currentKeyword);
    }
}
