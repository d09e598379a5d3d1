/*
 * Event payload carrying a bundle id string and an untyped origin object as plain settable
 * properties.
 */
using System;

public class SoundEventArgs : EventArgs
{
    string bundleId;
    public string BundleId
    {
        get
        {
            return bundleId;
        }
        set
        {
            this.bundleId = value;
        }
    }

    object origin;
    public object Origin
    {
        get
        {
            return origin;
        }
        set
        {
            this.origin = value;
        }
    }
}
