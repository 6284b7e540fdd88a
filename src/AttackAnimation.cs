/*
 * Shows one hit's damage popup. InitAttackAnimation writes the damage, picks the sprite for the
 * attacker kind and restarts that clip from its first frame. Each Finish method then removes the
 * object with Recycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackAnimation : MonoBehaviour
{
    public Image AttackImage;
    public Text DamageText;
    public Animator Animator;

    /// <summary>
    /// attackType indexes the player or enemy sprite list. N0 rounds and groups digits, so 1234.6
    /// shows as 1,235 in an English culture. Trap mode hides the image and shows only the number.
    /// </summary>
    public void InitAttackAnimation(float damage, int attackType, AttackMode mode)
    {
        DamageText.text = damage.ToString("N0");
        Animator.enabled = true;
        AttackImage.gameObject.SetActive(true);

        if (mode == AttackMode.Player)
        {
            Animator.Play("PlayerAttack", 0, 0.0f);
            AttackImage.sprite = Singleton<ResourcesManager>.Instance.AttackPlayerSprite[attackType];
        }
        else if (mode == AttackMode.Enemy)
        {
            AttackImage.sprite = Singleton<ResourcesManager>.Instance.AttackEnemySprite[attackType];
            Animator.Play("EnemyAttack", 0, 0.0f);
        }
        else if (mode == AttackMode.Trap)
        {
            AttackImage.gameObject.SetActive(false);
            Animator.Play("TrapAttack", 0, 0.0f);
        }
    }

    public void FinishEnemyAttack()
    {
        gameObject.Recycle();
    }

    public void FinishPlayerAttack()
    {
        gameObject.Recycle();
    }

    public void FinishTrapAttack()
    {
        gameObject.Recycle();
    }
}
