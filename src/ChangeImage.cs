/*
 * Keeps groups of switchable UI items in a static dictionary keyed by TypeName, so that choosing
 * one name turns the matching item on and every other item in the group off. An instance with a
 * non-empty TypeName joins its group in Awake and leaves it in OnDestroy. ChangeImageState walks
 * the group and calls SetImage on each member. SetImage swaps the sprite when isImageChange is set
 * and plays the show or hide tween named by UiAimaName.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeImage : MonoBehaviour
{

    /// <summary>
    /// Group key; members that share it are switched together by ChangeImageState.
    /// </summary>
    public string TypeName;

    /// <summary>
    /// ChangeImageState compares this against showName to decide whether this member turns on.
    /// </summary>
    public string ImageName;

    /// <summary>
    /// Tween name passed to UITween.ShowTween or HideTween whenever the state flips.
    /// </summary>
    public string UiAimaName;

    public Image _image;

    public Sprite ActivateImage;

    public Sprite NoActivateImage;

    private Button button;

    public bool isActivate = false;

    public bool isImageChange;

    public UnityEvent ClickEvent;

    /// <summary>
    /// Static registry of groups, keyed by TypeName and shared by all instances. A member leaves its
    /// group when it is destroyed.
    /// </summary>
    private static Dictionary<string, List<ChangeImage>> allChangeImage = new Dictionary<string, List<ChangeImage>>();
   
    //添加ChangeImage
    public static void AddChangeImage(string typename, ChangeImage changeImage)
    {
        // The list for a key is created on first registration. An instance registered twice
        // appears twice in it.
        if (!allChangeImage.ContainsKey(typename))
        {
            allChangeImage.Add(typename, new List<ChangeImage>());
        }
        allChangeImage[typename].Add(changeImage);
    }

    //改变状态
    public static void ChangeImageState(string typename, string showName)
    {
        Debug.Log("变化状态" + showName);
        if (!allChangeImage.ContainsKey(typename))
        {
            Debug.LogError("不存在该类型--->" + typename);
            return;
        }
        // Every member is set. Members whose ImageName equals showName turn on and all others turn
        // off, so two members with the same ImageName both activate. Example: ImageNames A, B, C
        // with showName B leaves only B active.
        for(int i=0; i<allChangeImage[typename].Count;i++)
        {
            if (showName == allChangeImage[typename][i].ImageName)
            {
                allChangeImage[typename][i].SetImage(true);
            }else
            {
                allChangeImage[typename][i].SetImage(false);
            }
        }
    }

    private void Awake()
    {
        // Joining in Awake fills the group before any Start runs for objects active at scene load,
        // so a ChangeImageState call from Start sees them all.
        if (TypeName!=string.Empty)
        {
            AddToGroupChangeImage();
        }

        // An Image is guaranteed to exist afterwards, so SetImage can assign sprites.
        _image = GetComponent<Image>();
        
        if(!_image)
            _image = gameObject.AddComponent<Image>();

        button = GetComponent<Button>();
        if (!button)
        {
            gameObject.AddComponent<Button>();
        }

        
    }
 
    private void Start()
    {
    }

    private void OnDestroy()
    {
        // The ContainsKey guard skips instances whose group key was never registered.
        if (allChangeImage.ContainsKey(TypeName))
        {
            allChangeImage[TypeName].Remove(this);
        }
    }

    public void AddToGroupChangeImage()
    {
        AddChangeImage(TypeName, this);
    }



    public void SetImage(bool bol)
    {
        // A request for the current state returns early, so its tween is not replayed. This
        // matters because ChangeImageState sets every member on each call.
        if (bol == isActivate)
        {
            return;
        }
           
        //重置state
        if (!bol)
        {
            isActivate = false;

            // The sprite is swapped only when isImageChange is set, but the hide tween still
            // plays. SetNativeSize resizes the Image to the new sprite.
            if (_image&&isImageChange)
            {
                _image.sprite = NoActivateImage;

                _image.SetNativeSize();
            }
            
            UITween.HideTween(UiAimaName);

        }
        else//显示state
        {
            isActivate = true;

            if (_image && isImageChange)
            {
                _image.sprite = ActivateImage;

                _image.SetNativeSize();
            }


             UITween.ShowTween(UiAimaName);
           


        }

        isActivate = bol;
     }
}
