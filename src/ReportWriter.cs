/*
 * Wraps a string's UTF-8 bytes in a new MemoryStream, treating null as empty.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class ReportWriter : MonoBehaviour
{
    private static MemoryStream GenerateStreamFromString(string value) 
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(value ?? String.Empty));
    }
}
