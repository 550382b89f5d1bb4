/*
 * Sends user create and login requests carrying the ID from Native.GetUniqueID to the user/create
 * and user/login endpoints. It also defines the request and response models, all derived from
 * BaseNWModel.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UserNWController
{
    public class Interfaces
    {
        public const string create = "user/create";
        public const string login = "user/login";
    }

    public void Create(Action onComplete)
    {
        var request = new UserNWModel();
        request.uuid = Native.GetUniqueID();

        // The same model type serves as both request and response.
        NetworkServer.Request<UserNWModel, UserNWModel>(Interfaces.create, request, (result) =>
        {
            // On any result code other than success the callback is dropped, so onComplete never
            // runs and callers get no failure signal.
            if (result.ResultCode != NWResultCodes.success)
            {
                return;
            }
            
            onComplete();
        });
    }

    public void Login(Action onComplete)
    {
        var request = new UserNWModel();
        request.uuid = Native.GetUniqueID();

        NetworkServer.Request<UserNWModel, UserNWModel>(Interfaces.login, request, (result) =>
        {
            // Login follows the same rule: onComplete runs only on success.
            if (result.ResultCode == NWResultCodes.success)
                onComplete();
        });
    }
}

public class CharacterNWModel : BaseNWModel
{
    public List<CharacterData> characters;

    public class CharacterData
    {
        public string character_id;
        public int level;
        public int exp;
        public float speed;
        public float hp;
        public float damage;
    }
}

public class ItemNWModel : BaseNWModel
{
    public int item_id;
    public int count;
}

public class PlayNWModel : BaseNWModel
{
    public int uid;
    public string uuid;

    public int exp;
    public int level;
    public int money;
    public int diamond;

    public int quest_step;
    public int tutorial_step;

    public List<ItemNWModel> items;
}

public class UserNWModel : BaseNWModel
{
    public int uid;
    public string uuid;

    public int exp;
    public int level;
    public int money;
    public int diamond;

    public int quest_step;
    public int tutorial_step;
}
