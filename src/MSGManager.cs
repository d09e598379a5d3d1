/*
 * Hands out one cached message object per MSGType through the getInstance singleton. getMsgByType
 * builds a missing one by reflection and stores it, so every later call for that type returns the
 * same shared object.
 */
using System;
using System.Collections.Generic;
using TcpLabCommon;

public class MSGManager
{
    private static MSGManager instance;

    private Dictionary<MSGType, MSGBase> dic_allMsgs = new Dictionary<MSGType, MSGBase>();


    public MSGBase getMsgByType(MSGType msgType)
    {
        if (dic_allMsgs.ContainsKey(msgType))
        {
            return dic_allMsgs[msgType];
        }
        else
        {
            //根据反射创建MSG
            Type mainType = typeof(MSGBase);
            String qualifiedName = mainType.AssemblyQualifiedName;
            // Keeps the text from the first comma onward, such as ", Asm, Version=...", so that
            // the name of msgType (for example MSGMove) is looked up in MSGBase's assembly. An
            // unknown name yields a null type, CreateInstance then throws, and the catch below
            // wraps that exception.
            String assemblyPart = qualifiedName.Substring(qualifiedName.IndexOf(","));

            Type objType = null;

            try
            {
                objType = Type.GetType(msgType + assemblyPart);
                object instance = Activator.CreateInstance(objType);
                MSGBase msg = instance as MSGBase;

                dic_allMsgs[msgType] = msg;

                return msg;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("No message object for " + msgType, e);
            }
        }
    }

    public static MSGManager getInstance()
    {
        if (instance == null)
        {
            instance = new MSGManager();
        }

        return instance;
    }
}
