/*
 * Drives a gunner that aims at a cop and fires on it. Extract points the gunner at a cop, hooks
 * that cop's death and starts firing after two seconds. ShootOnce then fires in random bursts with
 * pauses, reloads an empty clip, and spends the player's bullets on random damage. The target's
 * death or five empty clicks in a row put the weapon away through Dextract. Waits are made with
 * DOTween tweens on the throwaway dummy field.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GunnerLogic : MonoBehaviour
{
    public Animator animator;
    public Transform aimTarget;
    public Light shootLight;
    public bool aim;
    public Renderer[] muzzleMat;
    public List<Material> muzzleMats;
    private CopBotAi copAtAim;

    private int currentBurst;
    private float dummy;
    private float weaponDamageMin = 3f;
    private float weaponDamageMax = 5f;
    private int clipCapacity = 30;
    private int burst = 4;
    private double lastShootTime;
    public float shootTime = 0.1f;
    private int emptyClick;

    void Start()
    {
        muzzleMats = new List<Material>();
        // Renderer.material gives each renderer its own material instance, so the tinting below
        // changes only this gunner's muzzles.
        foreach (Renderer mesh in muzzleMat)
        {
            muzzleMats.Add(mesh.material);
        }
        weaponDamageMin = WellalorConfig.Get("ak_damage_min", 3);
        weaponDamageMax = WellalorConfig.Get("ak_damage_max", 5);
    }

    private void Update()
    {
        if (!aim) return;
        Vector3 targetVec = (aimTarget.position - transform.position);
        animator.SetFloat("TargetPosX", targetVec.x);
        animator.SetFloat("TargetPosY", targetVec.z);

    }

    void AimCopDeath()
    {
        aim = false;
        copAtAim = null;
        Dextract();
    }

    public void Extract(Transform copTransform)
    {
        aim = true;
        aimTarget = copTransform;
        if (copAtAim != null) copAtAim.CopDeath -= AimCopDeath;
        copAtAim = copTransform.GetComponent<CopBotAi>();
        copAtAim.CopDeath += AimCopDeath;

        animator.SetTrigger("extract");

        // dummy is 1 after the first wait, so later tweens go from 1 to 1 and serve only as
        // timers.
        DOTween.To(() => dummy, x => dummy = x, 1f, 2f).OnComplete(StartShooting);
    }

    void OnDestroy()
    {
        if (copAtAim != null) copAtAim.CopDeath -= AimCopDeath;
    }

    public void Dextract()
    {
        aim = false;
        animator.SetTrigger("dextract");
    }

    public void StartShooting()
    {

        // Random.Range with ints excludes the upper bound, so with burst 4 a burst is 2 to 6
        // shots.
        currentBurst = UnityEngine.Random.Range(burst - 2, burst + 3);
        animator.SetBool("Fire", true);
    }

    public void ShootOnce()
    {
        // Shots are spaced at least shootTime apart. lastShootTime is updated only after a shot or
        // an empty click, not after the early returns below.
        if (Time.timeSinceLevelLoad < lastShootTime + shootTime) return;

        if (DataModel.RaceManager.CurrentRace.Status != RaceState.InProgress)
        {
            return;
        }
        // A used-up burst pauses 0.3 to 0.5 s before a new one only while the clip has rounds; an
        // empty clip reloads first.
        if (currentBurst <= 0 && clipCapacity > 0)
        {
            animator.SetBool("Fire", false);
            DOTween.To(() => dummy, x => dummy = x, 1f, UnityEngine.Random.Range(0.3f, 0.5f)).OnComplete(StartShooting);
            return;
        }

        if (clipCapacity <= 0)
        {
            Reload();
            return;
        }

        if (copAtAim == null || (copAtAim!= null && copAtAim.Health <= 0))
        {
            animator.SetBool("Fire", false);
            animator.SetFloat("TargetPosX", 0f);
            animator.SetFloat("TargetPosY", transform.position.z + 1000);
            return;
        }
        
        if (DataModel.PlayerInfo.Bullets <= 0)
        {
            MasterAudio.PlaySound("emptyclick");
            emptyClick++;
            animator.SetBool("Fire", false);
            // The first four consecutive empty clicks each retry after 0.6 s, and the fifth puts
            // the weapon away. A real shot resets the count.
            if (emptyClick < 5)
            {
                DOTween.To(() => dummy, x => dummy = x, 1f, 0.6f).OnComplete(StartShooting);
            }
            else
            {
                Dextract();
            }            
        }
        else
        {
            emptyClick = 0;
            MasterAudio.PlaySound("shoot1");
            DataModel.PlayerInfo.Bullets--;

            if (copAtAim != null)
            {
                copAtAim.AddDamage(UnityEngine.Random.Range(weaponDamageMin, weaponDamageMax));
            }


            shootLight.intensity = 2;
            shootLight.DOIntensity(0,0.04f);

            foreach (Material mat in muzzleMats)
            {
                mat.SetColor("_TintColor", Color.white);
                mat.DOColor(Color.black, "_TintColor",0.05f);
            }
           

            currentBurst--;
            clipCapacity--;
        }
        lastShootTime = Time.timeSinceLevelLoad;
    }

    public void Reload()
    {
        clipCapacity = 30;
        animator.SetBool("Reload",true);
        MasterAudio.PlaySoundAndForget("weapon_lap");
    }
}
