/*
 * Forwards the end of the dynamic-text animation, through EndText, to the SkillBar two parents up;
 * its Animator starts disabled.
 */
using UnityEngine;

public class SkillBarDynamicText : MonoBehaviour
{

    SkillBar skillBar;
    Animator animator;


    public void Awake()
    {
        skillBar = transform.parent.transform.parent.GetComponent<SkillBar>();
        animator = GetComponent<Animator>();
        animator.enabled = false;
    }

    public void EndText()
    {
        skillBar.TextAnimationEnded();
    }


}
