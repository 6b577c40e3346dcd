/*
 * Drives the 2D shader filters through a scene frame by frame and reads back the materials they
 * build. Each test attaches a filter next to a sprite renderer, UI graphic or camera with On, lets
 * Frame deliver the render callbacks, then checks shader names and properties. It reads them from
 * the renderer's shared material, the graphic's material or the camera filter's private
 * _cameraMaterial. Blur, ColorMatrix, Outline and Pixelate are covered, including how CopyEffect
 * moves settings between filters and how disabling or destroying a filter hands the renderer back
 * its old material.
 */
using TORTEVIO.Filters2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = TORTEVIO.Filters2D.ColorMatrixAdjustmentType;
using Outline = TORTEVIO.Filters2D.Outline;

// The 2D shader filters on sprites, UI images and cameras.
public class FilterTests : GameTest
{
    // The scene's camera: each frame sends the sprite filters OnWillRenderObject.
    public FilterTests() { Obj("Main Camera", null, typeof(Camera)); }

    [Fact]
    public void BlurOnSpriteSwapsInItsMaterialAndGivesTheOldOneBack()
    {
        var blur = On<Blur>(typeof(SpriteRenderer));
        var renderer = blur.GetComponent<SpriteRenderer>();
        // The material from before the first frame is kept so the test can prove that disabling
        // restores this exact object and not some other default.
        Material old = renderer.sharedMaterial;
        Frame();
        Material mat = renderer.sharedMaterial;
        Assert.Equal("Filters2D/Sprite/Blur", mat.shader.name);
        Assert.Equal(0.3f, mat.GetFloat("_Intensity"));
        // A 64x32 rect at (128, 0), pivot at its centre, in a 256 texture.
        Assert.Equal(new Vector4(0.5f, 0, 0.25f, 0.125f), mat.GetVector("_Rect"));
        // The centred pivot is 32x16 pixels into the 64x32 rect, and 32 / 256 = 0.125 and 16 / 256
        // = 0.0625.
        Assert.Equal(new Vector4(0.125f, 0.0625f, 0, 0), mat.GetVector("_Pivot"));
        Assert.True(mat.IsKeywordEnabled("_ENLARGE_RENDER_AREA_ON"));

        blur.Intensity = 0.6f;
        Frame();
        Assert.Equal(0.6f, mat.GetFloat("_Intensity"));
        // Copying from a freshly made Blur brings back its default intensity of 0.3, written into
        // the same material object as before.
        blur.CopyEffect(On<Blur>(typeof(SpriteRenderer)));
        Frame();
        Assert.Equal(0.3f, mat.GetFloat("_Intensity"));
        // Disabling restores the saved material at once, without a frame, and re-enabling puts
        // back the same filter material instead of building a new one.
        blur.enabled = false;
        Assert.Same(old, renderer.sharedMaterial);
        blur.enabled = true;
        Assert.Same(mat, renderer.sharedMaterial);
        // Destroying the filter also destroys its material, so after the frame the Unity null
        // comparison on the destroyed object is true.
        Object.Destroy(blur);
        Frame();
        Assert.True(mat == null);
    }

    [Fact]
    public void BlurOnUiAndCameraUsesTheirShaders()
    {
        // UI graphics get the UI shader through image.material, and disabling the filter hands
        // back the graphic's defaultMaterial.
        var image = On<Blur>(typeof(Image)).GetComponent<Image>();
        var camera = On<Blur>(typeof(Camera));
        Frame();
        Assert.Equal("Filters2D/UI/Blur", image.material.shader.name);
        Assert.Equal(8f, image.material.GetFloat("_StencilComp"));
        image.GetComponent<Blur>().enabled = false;
        Assert.Same(image.defaultMaterial, image.material);

        // The camera filter draws with one blit per frame, so the counter rises by exactly one
        // across this Frame.
        int blits = Graphics.blitCount;
        Frame();
        // The camera material lives in a private field, so it is read by reflection.
        Material mat = Field<Material>(camera, "_cameraMaterial");
        Assert.Equal(blits + 1, Graphics.blitCount);
        Assert.Equal("Filters2D/Camera/Blur", mat.shader.name);
        Assert.Equal(0.3f, mat.GetFloat("_Intensity"));
        Assert.Equal(0f, mat.GetFloat("_ZWrite"));
    }

    [Fact]
    public void BlurOnTextAndOutlineBeforeItsSpriteWork()
    {
        Text text = On<Blur>(typeof(Text)).GetComponent<Text>();
        var renderer = On<Outline>(typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        Sprite sprite = renderer.sprite;
        // With the outline sprite cleared the frame must still run; the Text has no sprite at all,
        // so its blur material falls back to the whole texture.
        renderer.sprite = null;
        Frame();
        // No sprite: the whole texture.
        Assert.Equal(new Vector4(0, 0, 1, 1), text.material.GetVector("_Rect"));
        renderer.sprite = sprite;
        Frame();
        // Giving the sprite back restores the 64x32 sub-rect of the 256 texture on the next frame.
        Assert.Equal(new Vector4(0.5f, 0, 0.25f, 0.125f), renderer.sharedMaterial.GetVector("_Rect"));
    }

    [Fact]
    public void BlurFollowsASpriteSwappedByAnimation()
    {
        var blur = On<Blur>(typeof(SpriteRenderer));
        Frame();
        var renderer = blur.GetComponent<SpriteRenderer>();
        // The new sprite is the 128x64 block at (0, 64): 0 / 256 = 0, 64 / 256 = 0.25, 128 / 256 =
        // 0.5 and 64 / 256 = 0.25, so the rect is read from whatever sprite the renderer holds at
        // render time.
        renderer.sprite = Sprite.Create(renderer.sprite.texture, new Rect(0, 64, 128, 64), Vector2.zero);
        renderer.sprite.name = "walk_2";
        Frame();
        Assert.Equal(new Vector4(0, 0.25f, 0.5f, 0.25f), renderer.sharedMaterial.GetVector("_Rect"));
    }

    [Fact]
    public void ColorMatrixMultipliesEnabledAdjustmentsInListOrder()
    {
        var filter = On<ColorMatrix>(typeof(SpriteRenderer));
        Frame();
        Material mat = filter.GetComponent<SpriteRenderer>().sharedMaterial;
        Assert.Equal("Filters2D/Sprite/ColorMatrix", mat.shader.name);
        // A new ColorMatrix has no adjustments, so the uploaded 4x4 part is the identity.
        Assert.Equal(Matrix4x4.identity, mat.GetMatrix("_ColorMatrix"));

        // ApplyHue and ApplyContrast multiply onto the current matrix; a change to the list rebuilds it.
        var expected = ColorMatrix4x5.Identity();
        // The expected matrix is built with the same static helpers, so this checks how the filter
        // combines steps rather than the hue formula itself.
        ColorMatrix4x5.createHueMatrix(90f, expected);
        filter.ApplyHue(90f);
        Frame();
        // CropTo44 drops the offset column, which the tests read separately through the _Offset_
        // floats.
        Assert.Equal(ColorMatrix4x5.CropTo44(expected), mat.GetMatrix("_ColorMatrix"));
        var contrast = ColorMatrix4x5.Identity();
        ColorMatrix4x5.createContrastMatrix(0.5f, contrast);
        // The product lands in expected, with contrast applied after the hue already in it,
        // matching what ApplyContrast does to the filter's running matrix.
        ColorMatrix4x5.Multiply(contrast, expected, null);
        filter.ApplyContrast(0.5f);
        Frame();
        Assert.Equal(ColorMatrix4x5.CropTo44(expected), mat.GetMatrix("_ColorMatrix"));

        // Brightness 0.1, then contrast x2 around 0.5: 2 * 0.1 - 0.5.
        Apply(filter, Adj(Kind.BRIGHTNESS, 0.1f), Adj(Kind.CONTRAST, 1f), new ColorMatrixAdjustment { enabled = false, type = Kind.INVERT });
        // The red row is (2, 0, 0, 0) because brightness leaves the scale at 1 and contrast 1
        // doubles it; the disabled INVERT is skipped and alpha gets no offset.
        Assert.Equal(new Vector4(2, 0, 0, 0), mat.GetVector("_MatR"));
        Assert.Equal(-0.3f, mat.GetFloat("_Offset_R"), 5);
        Assert.Equal(0f, mat.GetFloat("_Offset_A"));
        // With the order reversed, brightness is added after the contrast: -0.5 + 0.1 = -0.4, the
        // same on every colour channel, here read on blue.
        Apply(filter, Adj(Kind.CONTRAST, 1f), Adj(Kind.BRIGHTNESS, 0.1f));
        Assert.Equal(-0.4f, mat.GetFloat("_Offset_B"), 5);
    }

    [Fact]
    public void ColorMatrixBuildsEachAdjustmentKind()
    {
        var filter = On<ColorMatrix>(typeof(SpriteRenderer));
        Frame();
        // Invert maps each colour c to 1 - c: the diagonal becomes -1, the offset 1, and the alpha
        // row stays (0, 0, 0, 1).
        Material mat = Apply(filter, Adj(Kind.INVERT));
        Assert.Equal(-1f, mat.GetMatrix("_ColorMatrix")[2, 2]);
        Assert.Equal(1f, mat.GetFloat("_Offset_G"));
        Assert.Equal(new Vector4(0, 0, 0, 1), mat.GetVector("_MatA"));

        // Saturation 1 doubles it: each row moves twice as far from grey (0.213, 0.715, 0.072).
        Apply(filter, Adj(Kind.SATURATION, 1f));
        // Green row: 2 x (0, 1, 0) - (0.213, 0.715, 0.072) = (-0.213, 1.285, -0.072).
        Near(new Vector4(-0.213f, 1.285f, -0.072f, 0), mat.GetVector("_MatG"));
        Apply(filter, Adj(Kind.HUE, 180f));
        Near(new Vector4(-0.574f, 1.43f, 0.144f, 0), mat.GetVector("_MatR"));
        // Tint scales each channel by the colour's component, so red is scaled by 0.5 and alpha by
        // 0.25.
        Apply(filter, Adj(Kind.TINT, 0, new Color(0.5f, 1, 1, 0.25f)));
        Assert.Equal(new Vector4(0.5f, 0, 0, 0), mat.GetVector("_MatR"));
        Assert.Equal(new Vector4(0, 0, 0, 0.25f), mat.GetVector("_MatA"));
        // Color zeroes the RGB rows and puts the colour into the offsets, while alpha is still
        // scaled by its own component, here 0.5.
        Apply(filter, Adj(Kind.COLOR, 0, new Color(1, 0, 0, 0.5f)));
        Assert.Equal(Vector4.zero, mat.GetVector("_MatR"));
        Assert.Equal(1f, mat.GetFloat("_Offset_R"));
        Assert.Equal(new Vector4(0, 0, 0, 0.5f), mat.GetVector("_MatA"));

        // A USER matrix is a flat 4x5 in rows of five, so index 9 is row 1 (green), column 4,
        // which is the green offset.
        ColorMatrixAdjustment user = Adj(Kind.USER);
        user.colorMatrix[9] = 0.7f;
        Apply(filter, user);
        Assert.Equal(0.7f, mat.GetFloat("_Offset_G"));
    }

    [Fact]
    public void ColorMatrixPresetIsClonedAndClearGoesBackToIdentity()
    {
        var filter = On<ColorMatrix>(typeof(Camera));
        var preset = ScriptableObject.CreateInstance<ColorMatrixPreset>();
        preset.Adjustments.Add(Adj(Kind.BRIGHTNESS, 0.2f));
        Frame();
        // SetPreset copies the adjustments: editing the filter's copy changes the output to 0.5,
        // while the preset asset keeps its 0.2.
        filter.SetPreset(preset);
        filter.adjustments[0].floatValue = 0.5f;
        Frame();
        Material mat = Field<Material>(filter, "_cameraMaterial");
        Assert.Equal(0.5f, mat.GetFloat("_Offset_R"));
        Assert.Equal(0.2f, preset.Adjustments[0].floatValue);

        // Clear empties the list, so the matrix goes back to identity with a zero offset.
        filter.Clear();
        Frame();
        Assert.Equal(0f, mat.GetFloat("_Offset_R"));
    }

    [Fact]
    public void ColorMatrixCopyEffectGivesTheTargetItsOwnAdjustments()
    {
        var from = On<ColorMatrix>(typeof(SpriteRenderer));
        var to = On<ColorMatrix>(typeof(Image));
        from.adjustments.Add(Adj(Kind.BRIGHTNESS, 0.1f));
        Frame();
        // CopyEffect copies the adjustments themselves, so later edits and additions on the source
        // leave the target with one adjustment still at 0.1.
        to.CopyEffect(from);
        from.adjustments[0].floatValue = 0.5f;
        from.adjustments.Add(Adj(Kind.INVERT));

        // Invoking the render hook by name pushes the target's values without running a frame.
        Call(to, "OnWillRenderObject");
        Material mat = to.GetComponent<Image>().material;
        Assert.Equal(0.1f, mat.GetFloat("_Offset_R"));
        // Copying from a sprite filter onto an Image still builds a UI material, with its stencil
        // value included.
        Assert.Equal(8f, mat.GetFloat("_StencilComp"));
        Assert.Single(to.adjustments);
    }

    [Fact]
    public void OutlineSendsItsSettingsAndCopiesThemToAnotherSprite()
    {
        var from = On<Outline>(typeof(SpriteRenderer));
        var to = On<Outline>(typeof(SpriteRenderer));
        from.Color = Color.red;
        from.Thickness = 2f;
        from.Shifting = new Vector2(1, -1);
        Frame();
        // Colour, thickness and shifting reach the second sprite through CopyEffect; _Fill reads 1
        // although no test code sets it.
        to.CopyEffect(from);
        Frame();

        Material mat = to.GetComponent<SpriteRenderer>().sharedMaterial;
        Assert.Equal("Filters2D/Sprite/Outline", mat.shader.name);
        Assert.Equal(Color.red, mat.GetColor("_Color"));
        Assert.Equal(2f, mat.GetFloat("_Thickness"));
        Assert.Equal(1f, mat.GetFloat("_Fill"));
        Assert.Equal(new Vector4(1, -1, 0, 0), mat.GetVector("_Shifting"));
    }

    [Fact]
    public void OutlineOnCameraOnlyWarns()
    {
        // Outline has no camera variant: on a camera it only logs this warning.
        On<Outline>(typeof(Camera));
        Frame();
        Assert.Contains("Can't add outline to a camera element.", Log);
    }

    [Fact]
    public void PixelateSendsPixelSizeToSpriteUiAndCamera()
    {
        var sprite = On<Pixelate>(typeof(SpriteRenderer));
        var image = On<Pixelate>(typeof(Image));
        var camera = On<Pixelate>(typeof(Camera));
        foreach (var filter in new[] { sprite, image, camera })
        {
            filter.PixelSize = new Vector2(4, 2);
        }
        Frame();

        Vector4 size = new Vector4(4, 2, 0, 0);
        Assert.Equal(size, sprite.GetComponent<SpriteRenderer>().sharedMaterial.GetVector("_PixelSize"));
        Assert.Equal(size, image.GetComponent<Image>().material.GetVector("_PixelSize"));
        // The camera's value is read from its private material, which is only built after a frame.
        Assert.Equal(size, Field<Material>(camera, "_cameraMaterial").GetVector("_PixelSize"));
    }

    [Fact]
    public void PixelateCopyBetweenSpritesScalesEachAxisBySourceToTargetRatio()
    {
        var from = On<Pixelate>(typeof(SpriteRenderer));
        var to = On<Pixelate>(typeof(SpriteRenderer));
        from.PixelSize = new Vector2(8, 8);
        // CopyEffect scales each axis by the source scale over the target scale: x is 8 x 2 / 4 =
        // 4 and y is 8 x 3 / 1 = 24.
        from.transform.localScale = new Vector3(2, 3, 1);
        to.transform.localScale = new Vector3(4, 1, 1);
        to.CopyEffect(from);
        Assert.Equal(new Vector2(4, 24), to.PixelSize);
    }

    [Fact]
    public void PixelateCopyBetweenSpriteAndCameraConvertsSpriteToScreenPixels()
    {
        var sprite = On<Pixelate>(typeof(SpriteRenderer));
        var camera = On<Pixelate>(typeof(Camera));
        sprite.PixelSize = new Vector2(10, 10);
        Frame();
        // 1080 screen pixels over 10 units at 100 sprite pixels a unit: 1.08.
        camera.CopyEffect(sprite);
        Near(new Vector2(10.8f, 10.8f), camera.PixelSize);
        // Copying back divides by the same factor: 21.6 / 1.08 = 20 and 5.4 / 1.08 = 5.
        camera.PixelSize = new Vector2(21.6f, 5.4f);
        sprite.CopyEffect(camera);
        Near(new Vector2(20, 5), sprite.PixelSize);
    }

    static T On<T>(System.Type target) where T : AFilter
    {
        // Each call makes a new 256x256 texture with a 64x32 sprite at (128, 0) and a centred
        // pivot, which is the geometry every _Rect and _Pivot check expects.
        var sprite = Sprite.Create(new Texture2D(256, 256), new Rect(128, 0, 64, 32), new Vector2(0.5f, 0.5f));
        return Make<T>(target.Name, f =>
        {
            // The setup adds the requested component; only a SpriteRenderer or an Image takes the
            // sprite, while cameras and texts get none.
            Component c = f.gameObject.AddComponent(target);
            if (c is SpriteRenderer r) r.sprite = sprite;
            if (c is Image i) i.sprite = sprite;
        });
    }

    static ColorMatrixAdjustment Adj(Kind type, float value = 0, Color color = default)
    {
        // Shorthand for an adjustment of one kind with its float and colour parameters.
        return new ColorMatrixAdjustment { type = type, floatValue = value, colorValue = color };
    }

    /// <summary>
    /// Replaces the whole list, forces a rebuild and runs a frame so the material holds only these
    /// adjustments; the material is taken from the SpriteRenderer, so this helper only serves
    /// sprite filters.
    /// </summary>
    static Material Apply(ColorMatrix filter, params ColorMatrixAdjustment[] list)
    {
        filter.adjustments.Clear();
        filter.adjustments.AddRange(list);
        filter.ForceUpdate();
        Frame();
        return filter.GetComponent<SpriteRenderer>().sharedMaterial;
    }

    static void Near(Vector4 expected, Vector4 actual)
    {
        Vector4 d = expected - actual;
        // Squared distance under 1e-8, about 1e-4 overall, absorbs float rounding in derived rows;
        // Vector2 arguments convert to Vector4 with zero z and w.
        Assert.True(Vector4.Dot(d, d) < 1e-8f, expected + " vs " + actual);
    }
}
