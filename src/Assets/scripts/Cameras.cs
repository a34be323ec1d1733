/*
 * Plain data holder for one resolution's camera sizes; the three-argument constructor leaves
 * QSize_ at zero.
 */
using UnityEngine;
using System;

public class Cameras
{
    public float sceneCameraSize_;
    public float uiCameraSize_;
    public String resolutionName_;//  640x480
    public float QSize_;

    public Cameras()
    { }

    public Cameras(String resolutionName,float sceneCameraSize,float uiCameraSize)
    {
        resolutionName_ = resolutionName;
        sceneCameraSize_ = sceneCameraSize;
        uiCameraSize_ = uiCameraSize;
    }
}
