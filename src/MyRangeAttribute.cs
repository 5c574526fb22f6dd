/*
 * Field-only attribute taking a range; its constructor keeps neither bound.
 */
using System;

//---インスペクタで値の範囲を指定する属性(SoundManagerの音量で使用)---
[AttributeUsage(AttributeTargets.Field)]
public class MyRangeAttribute : Attribute {

    public MyRangeAttribute(float min, float max)
    {
    }
}
